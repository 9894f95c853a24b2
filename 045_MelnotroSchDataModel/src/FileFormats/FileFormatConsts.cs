/*
 * Holds the fixed strings the schematic data model uses to recognise and write its file formats.
 * These are display labels for each sheet and library format, header texts that identify a format
 * and its version, names of the data streams, and names of the parameter keys. Every member is a
 * public const string, so its value is copied into each calling assembly at compile time. A
 * changed value therefore reaches a caller only after that caller is rebuilt. Nothing here holds
 * state or runs code.
 */
namespace Melnotro.Sch.DataModel.FileFormats
{
    /// <summary>
    /// Members are grouped by prefix: SchFormatString for format labels, Sch...Header with a V40 or
    /// V50 suffix for header texts, StreamName for stream names and ParameterName for keys. Some
    /// values repeat across groups, such as "Data", which is both StreamNameData and
    /// ParameterNameData.
    /// </summary>
    public static class FileFormatConsts
    {
        /// <summary>
        /// Each format label ends with its file pattern in parentheses. The sheet ascii and library
        /// ascii labels share "*.asc", so the pattern alone cannot tell these two formats apart.
        /// </summary>
        public const string SchFormatStringAscii = "Advanced Schematic ascii(*.asc)";
        /// <summary>
        /// The v4.0 and v5.0 sheet labels both use "*.sch" and differ only in the version text, so
        /// telling them apart from a label takes the whole string, not just the extension.
        /// </summary>
        public const string SchFormatStringBinaryV40 = "Advanced Schematic binary v4.0 (*.sch)";
        public const string SchFormatStringBinaryV50 = "Advanced Schematic binary v5.0 (*.sch)";
        /// <summary>
        /// This is the only label with a json pattern; its header text is SchSheetJSONHeaderV50.
        /// </summary>
        public const string SchFormatStringJSON = "Advanced Schematic json(*.json)";
        public const string SchFormatStringLibraryAscii = "Advanced Schematic ascii library(*.asc)";
        /// <summary>
        /// Both library binary labels use "*.lib" and differ only in "v4.0" and "v5.0", mirroring
        /// the two sheet labels that share "*.sch".
        /// </summary>
        public const string SchFormatStringLibraryBinaryV40 = "Advanced Schematic binary library v4.0 (*.lib)";
        public const string SchFormatStringLibraryBinaryV50 = "Advanced Schematic binary library v5.0 (*.lib)";

        /// <summary>
        /// The v4.0 sheet binary header names the range "1.2 - 2.0" in one string, so one constant
        /// covers that whole span of versions. There is an ascii and a binary v4.0 header for
        /// libraries, but only a binary one for sheets.
        /// </summary>
        public const string SchSheetBinaryHeaderV40 = "Cylelor for Windows - Schematic Capture Binary File Version 1.2 - 2.0";
        /// <summary>
        /// The three v5.0 sheet headers differ in the word Ascii, Binary or Json and, for Json, in
        /// the leading product name as well. A prefix that stops before the word Ascii or Binary
        /// would match both of those headers.
        /// </summary>
        public const string SchSheetAsciiHeaderV50 = "Cylelor for Windows - Schematic Capture Ascii File Version 5.0";
        public const string SchSheetBinaryHeaderV50 = "Cylelor for Windows - Schematic Capture Binary File Version 5.0";
        /// <summary>
        /// The two Json headers, this one and SchLibraryJSONHeaderV50, begin with a different
        /// product name from all the other header texts.
        /// </summary>
        public const string SchSheetJSONHeaderV50 = "Melnotro Designer - Schematic Capture Json File Version 5.0";
        /// <summary>
        /// Library headers follow the sheet wording with "Schematic Library Editor" in place of
        /// "Schematic Capture". The v4.0 ones carry the same "1.2 - 2.0" range as the v4.0 sheet
        /// header.
        /// </summary>
        public const string SchLibraryAsciiHeaderV40 = "Cylelor for Windows - Schematic Library Editor Ascii File Version 1.2 - 2.0";
        public const string SchLibraryBinaryHeaderV40 = "Cylelor for Windows - Schematic Library Editor Binary File Version 1.2 - 2.0";
        public const string SchLibraryAsciiHeaderV50 = "Cylelor for Windows - Schematic Library Editor Ascii File Version 5.0";
        public const string SchLibraryBinaryHeaderV50 = "Cylelor for Windows - Schematic Library Editor Binary File Version 5.0";
        public const string SchLibraryJSONHeaderV50 = "Melnotro Designer - Schematic Library Editor Json File Version 5.0";

        /// <summary>
        /// Stream names are plain words with no separators. Three of them equal parameter keys:
        /// "Data", "PinPackageLength" and "PinPropagationDelay". A C# switch on a string therefore
        /// cannot list, for example, StreamNameData and ParameterNameData as two cases, because the
        /// compiler rejects duplicate case labels.
        /// </summary>
        public const string StreamNameAdditional = "Additional";
        public const string StreamNameData = "Data";
        /// <summary>
        /// "FileHeader" names a stream and is a different string from the parameter key "HEADER"
        /// and from the header texts above.
        /// </summary>
        public const string StreamNameFileHeader = "FileHeader";		
        public const string StreamNameLibAdditional = "LibAdditional";
        /// <summary>
        /// The eight stream names starting with Pin, from PinFrac to PinPropagationDelay, are
        /// distinct from each other and from the other stream names, so each can serve as its own
        /// lookup key.
        /// </summary>
        public const string StreamNamePinFrac = "PinFrac";
        public const string StreamNamePinDesc = "PinDesc";
        public const string StreamNamePinMiscData = "PinMiscData";
        public const string StreamNamePinTextData = "PinTextData";
        public const string StreamNamePinWideText = "PinWideText";
        /// <summary>
        /// "PinSymbolLineWidth" differs from the parameter key "SymBol_LineWidth" in prefix, casing
        /// and underscore.
        /// </summary>
        public const string StreamNamePinSymbolLineWidth = "PinSymbolLineWidth";
        public const string StreamNamePinPackageLength = "PinPackageLength";
        public const string StreamNamePinPropagationDelay = "PinPropagationDelay";
        public const string StreamNameRedirection = "Redirection";
        public const string StreamNameSectionKeys = "SectionKeys";
        public const string StreamNameStorage = "Storage";

        /// <summary>
        /// Parameter keys follow, mostly in alphabetical order of member name. Most values are
        /// mixed case, but "BINARY", "HEADER", "RECORD", "RECORDEX" and "EXTRALOCATIONCOUNT" are
        /// all upper case. The casing of a member name therefore says nothing about the casing of
        /// its value.
        /// </summary>
        public const string ParameterNameAddress1 = "Address1";
        public const string ParameterNameAddress2 = "Address2";
        public const string ParameterNameAddress3 = "Address3";
        public const string ParameterNameAddress4 = "Address4";
        /// <summary>
        /// Alias, AliasCount and AliasList are three separate keys. The Count suffix recurs in many
        /// keys below, among them CompCount, FontIdCount, LocationCount, PartCount and SheetCount.
        /// </summary>
        public const string ParameterNameAlias = "Alias";
        public const string ParameterNameAliasCount = "AliasCount";
        public const string ParameterNameAliasList = "AliasList";
        public const string ParameterNameAlignment = "Alignment";
        public const string ParameterNameAllPinCount = "AllPinCount";
        public const string ParameterNameAlwaysShowCD = "AlwaysShowCD";
        public const string ParameterNameAreaColor = "AreaColor";
        public const string ParameterNameArrowKind = "ArrowKind";
        public const string ParameterNameAuthor = "Author";
        public const string ParameterNameAutoSize = "AutoSize";
        /// <summary>
        /// Under an ordinal comparison, "BINARY" would not match "Binary"; the same holds for the
        /// other all-upper-case keys.
        /// </summary>
        public const string ParameterNameBinary = "BINARY";
        public const string ParameterNameBlankLine = "BlankLine";
        public const string ParameterNameBold = "Bold";
        public const string ParameterNameBorderOn = "BorderOn";
        public const string ParameterNameBorderWidth = "BorderWidth";
        public const string ParameterNameCacheCount = "CacheCount";
        public const string ParameterNameClipToRect = "ClipToRect";
        public const string ParameterNameCode = "Code";
        public const string ParameterNameCollapsed = "Collapsed";
        public const string ParameterNameColor = "Color";
        public const string ParameterNameColumn = "Column";
        /// <summary>
        /// Short and long forms are separate keys with different values: Comp and Component,
        /// CompCount and ComponentCount, CompDescr and ComponentDescription. The same is true of
        /// Desig and Designator, DefValue and DefaultValue, Desc and Description, and LibRef and
        /// LibReference. Nothing in this class maps one form to the other.
        /// </summary>
        public const string ParameterNameComp = "Comp";
        public const string ParameterNameCompCount = "CompCount";
        public const string ParameterNameCompDescr = "CompDescr";
        public const string ParameterNameComponent = "Component";
        public const string ParameterNameComponentCount = "ComponentCount";
        public const string ParameterNameComponentDescription = "ComponentDescription";
        public const string ParameterNameComponentKind = "ComponentKind";
        /// <summary>
        /// ComponentKind, ComponentKindVersion2 and ComponentKindVersion3 are three distinct keys.
        /// </summary>
        public const string ParameterNameComponentKindVersion2 = "ComponentKindVersion2";
        public const string ParameterNameComponentKindVersion3 = "ComponentKindVersion3";
        public const string ParameterNameConnectionPairsToSuppress = "ConnectionPairsToSuppress";
        /// <summary>
        /// The value "Corner.X" contains a dot that the member name lacks. Location.X and
        /// Location.Y follow the same pattern, so these values cannot be rebuilt from member names.
        /// </summary>
        public const string ParameterNameCornerX = "Corner.X";
        /// <summary>
        /// CornerXRadius and CornerYRadius have no dot, unlike Corner.X and Corner.Y, despite the
        /// shared stem.
        /// </summary>
        public const string ParameterNameCornerXRadius = "CornerXRadius";
        public const string ParameterNameCornerY = "Corner.Y";
        public const string ParameterNameCornerYRadius = "CornerYRadius";
        public const string ParameterNameCurrentPartId = "CurrentPartId";
        public const string ParameterNameCustomMarginWidth = "CustomMarginWidth";
        public const string ParameterNameCustomX = "CustomX";
        public const string ParameterNameCustomXZones = "CustomXZones";
        public const string ParameterNameCustomY = "CustomY";
        public const string ParameterNameCustomYZones = "CustomYZones";
        public const string ParameterNameData = "Data";
        public const string ParameterNameDatabaseDatalinksLocked = "DatabaseDatalinksLocked";
        public const string ParameterNameDatabaseModel = "DatabaseModel";
        public const string ParameterNameDatabaseTableName = "DatabaseTableName";
        public const string ParameterNameDatafileCount = "DatafileCount";
        public const string ParameterNameDatalinksLocked = "DatalinksLocked";
        public const string ParameterNameDefaultValue = "DefaultValue";
        public const string ParameterNameDefValue = "DefValue";
        public const string ParameterNameDesc = "Desc";
        public const string ParameterNameDescription = "Description";
        public const string ParameterNameDesig = "Desig";
        public const string ParameterNameDesignator = "Designator";
        /// <summary>
        /// "Designator_CustomColor" joins its parts with an underscore. The Name_ keys further down
        /// use the same parts: CustomColor, CustomFontID and CustomPosition_Margin.
        /// </summary>
        public const string ParameterNameDesignatorCustomColor = "Designator_CustomColor";
        public const string ParameterNameDesignatorCustomFontID = "Designator_CustomFontID";
        /// <summary>
        /// This value contains two underscores, "Designator_CustomPosition_Margin", while the
        /// member name contains none.
        /// </summary>
        public const string ParameterNameDesignatorCustomPositionMargin = "Designator_CustomPosition_Margin";
        public const string ParameterNameDesignatorLocked = "DesignatorLocked";
        public const string ParameterNameDesignItemId = "DesignItemId";
        public const string ParameterNameDesImp = "DesImp";
        public const string ParameterNameDesImpCount = "DesImpCount";
        public const string ParameterNameDesIntf = "DesIntf";
        public const string ParameterNameDisplayFieldNames = "DisplayFieldNames";
        public const string ParameterNameDisplayMode = "DisplayMode";
        public const string ParameterNameDisplayModeCount = "DisplayModeCount";
        /// <summary>
        /// CustomDisplayModeName sits out of alphabetical order beside the DisplayMode keys. Order
        /// within this class has no bearing on any value.
        /// </summary>
        public const string ParameterNameCustomDisplayModeName = "CustomDisplayModeName";
        /// <summary>
        /// "Display_Unit" contains an underscore that the member name lacks.
        /// </summary>
        public const string ParameterNameDisplayUnit = "Display_Unit";
        public const string ParameterNameDistanceFromTop = "DistanceFromTop";
        public const string ParameterNameDocNum = "DocNum";
        public const string ParameterNameDocumentBorderStyle = "DocumentBorderStyle";
        public const string ParameterNameElectrical = "Electrical";
        public const string ParameterNameEmbedImage = "EmbedImage";
        /// <summary>
        /// Keys starting with End fall into two groups. EndAngle and EndLineShape pair with
        /// StartAngle and StartLineShape. EndComponent, EndFuture, EndLibrary and EndSheet share a
        /// stem with Component, Future, Library and Sheet, while End itself stands alone.
        /// </summary>
        public const string ParameterNameEnd = "End";
        public const string ParameterNameEndAngle = "EndAngle";
        public const string ParameterNameEndComponent = "EndComponent";
        public const string ParameterNameEndFont = "EndFont";
        public const string ParameterNameEndFuture = "EndFuture";
        public const string ParameterNameEndInstruction = "EndInstruction";
        public const string ParameterNameEndLibrary = "EndLibrary";
        public const string ParameterNameEndLineShape = "EndLineShape";
        public const string ParameterNameEndSheet = "EndSheet";
        public const string ParameterNameErrorKindSetToSuppress = "ErrorKindSetToSuppress";
        /// <summary>
        /// EX and EY are two-letter keys, distinct from X and Y at the end of the list.
        /// </summary>
        public const string ParameterNameEX = "EX";
        /// <summary>
        /// "EXTRALOCATIONCOUNT" is upper case, while the related LocationCount is mixed case.
        /// </summary>
        public const string ParameterNameExtraLocationCount = "EXTRALOCATIONCOUNT";
        public const string ParameterNameEY = "EY";
        public const string ParameterNameFileName = "FileName";
        public const string ParameterNameFileNameRTF = "FileNameRTF";
        public const string ParameterNameFilePosition = "FilePosition";
        public const string ParameterNameFolderGUID = "FolderGUID";
        /// <summary>
        /// FontID ends in upper-case "ID", while FontIdCount uses "Id". An ordinal comparison
        /// treats the two spellings as different text.
        /// </summary>
        public const string ParameterNameFontID = "FontID";
        public const string ParameterNameFontIdCount = "FontIdCount";
        public const string ParameterNameFontName = "FontName";
        public const string ParameterNameFontTable = "FontTable";
        public const string ParameterNameFootprint = "Footprint";
        public const string ParameterNameFormalType = "FormalType";
        public const string ParameterNameFuture = "Future";
        public const string ParameterNameGeneralField = "GeneralField";
        public const string ParameterNameGenericComponentTemplateGuid = "GenericComponentTemplateGUID";
        public const string ParameterNameGraphicallyLocked = "GraphicallyLocked";
        public const string ParameterNameHarnessConnectorSide = "HarnessConnectorSide";
        public const string ParameterNameHarnessType = "HarnessType";
        public const string ParameterNameHasOnlyCurrentPartInfo = "HasOnlyCurrentPartInfo";
        /// <summary>
        /// "HEADER" is a parameter key, separate from the stream name "FileHeader".
        /// </summary>
        public const string ParameterNameHeader = "HEADER";
        public const string ParameterNameHeight = "Height";
        public const string ParameterNameHotSpotGridOn = "HotSpotGridOn";
        public const string ParameterNameHotSpotGridSize = "HotSpotGridSize";
        public const string ParameterNameIgnoreOnLoad = "IgnoreOnLoad";
        public const string ParameterNameIndexInSheet = "IndexInSheet";
        public const string ParameterNameInstanceName = "InstanceName";
        public const string ParameterNameIntegratedModel = "IntegratedModel";
        public const string ParameterNameIOType = "IOType";
        public const string ParameterNameIsActive = "IsActive";
        public const string ParameterNameIsBOC = "IsBOC";
        public const string ParameterNameIsCrossSheetConnector = "IsCrossSheetConnector";
        public const string ParameterNameIsCurrent = "IsCurrent";
        public const string ParameterNameIsHidden = "IsHidden";
        public const string ParameterNameIsMirrored = "IsMirrored";
        public const string ParameterNameIsNotAccesible = "IsNotAccesible";
        public const string ParameterNameIsSolid = "IsSolid";
        public const string ParameterNameItalic = "Italic";
        /// <summary>
        /// ItemGUID begins the run of keys ending in GUID; each of these is its own key, with no
        /// shared prefix handling here.
        /// </summary>
        public const string ParameterNameItemGUID = "ItemGUID";
        public const string ParameterNameItemRevisionGUID = "ItemRevisionGUID";
        public const string ParameterNameJunction = "Junction";
        public const string ParameterNameJustification = "Justification";
        public const string ParameterNameKeepAspect = "KeepAspect";
        public const string ParameterNameKeyCount = "KeyCount";
        public const string ParameterNameLayer = "Layer";
        public const string ParameterNameLibrary = "Library";
        public const string ParameterNameLibraryField = "LibraryField";
        public const string ParameterNameLibraryPath = "LibraryPath";
        public const string ParameterNameLibRef = "LibRef";
        public const string ParameterNameLibReference = "LibReference";
        public const string ParameterNameLifeCycleDefinitionGUID = "LifeCycleDefinitionGUID";
        public const string ParameterNameLineShapeSize = "LineShapeSize";
        public const string ParameterNameLineStyle = "LineStyle";
        public const string ParameterNameLineStyleExt = "LineStyleExt";
        public const string ParameterNameLineWidth = "LineWidth";
        public const string ParameterNameLocationCount = "LocationCount";
        /// <summary>
        /// Location.X and Location.Y are the dotted counterparts of LocationCount, which has no
        /// dot.
        /// </summary>
        public const string ParameterNameLocationX = "Location.X";
        public const string ParameterNameLocationY = "Location.Y";
        public const string ParameterNameLocked = "Locked";
        public const string ParameterNameMinorVersion = "MinorVersion";
        public const string ParameterNameMirror = "Mirror";
        public const string ParameterNameModelDatafile = "ModelDatafile";
        public const string ParameterNameModelDatafileEntity = "ModelDatafileEntity";
        public const string ParameterNameModelDatafileKind = "ModelDatafileKind";
        public const string ParameterNameModelItemGUID = "ModelItemGUID";
        public const string ParameterNameModelLocation = "ModelLocation";
        public const string ParameterNameModelName = "ModelName";
        public const string ParameterNameModelRevisionGUID = "ModelRevisionGUID";
        public const string ParameterNameModelType = "ModelType";
        public const string ParameterNameModelVaultGUID = "ModelVaultGUID";
        public const string ParameterNameName = "Name";
        public const string ParameterNameNameColor = "NameColor";
        public const string ParameterNameNameCustomColor = "Name_CustomColor";
        public const string ParameterNameNameCustomFontID = "Name_CustomFontID";
        public const string ParameterNameNameCustomPositionMargin = "Name_CustomPosition_Margin";
        public const string ParameterNameNetTopology = "NetTopology";
        public const string ParameterNameNotAllowDatabaseSynchronize = "NotAllowDatabaseSynchronize";
        public const string ParameterNameNotAllowLibrarySynchronize = "NotAllowLibrarySynchronize";
        public const string ParameterNameNotAutoPosition = "NotAutoPosition";
        public const string ParameterNameNotUseDBTableName = "NotUseDBTableName";
        public const string ParameterNameNotUseLibraryName = "NotUseLibraryName";
        public const string ParameterNameObjectId = "ObjectId";
        public const string ParameterNameOrcadXSize = "OrcadXSize";
        public const string ParameterNameOrcadYSize = "OrcadYSize";
        /// <summary>
        /// Organisation and Organization differ by one letter, and OrganizationName is a third key.
        /// A lookup under one spelling will not find a value stored under another.
        /// </summary>
        public const string ParameterNameOrganisation = "Organisation";
        public const string ParameterNameOrganization = "Organization";
        public const string ParameterNameOrganizationName = "OrganizationName";
        public const string ParameterNameOrientation = "Orientation";
        public const string ParameterNameOverideColors = "OverideColors";
        public const string ParameterNameOverrideNotAutoPosition = "OverrideNotAutoPosition";
        public const string ParameterNameOwnerIndex = "OwnerIndex";
        public const string ParameterNameOwnerIndexAdditionalList = "OwnerIndexAdditionalList";
        public const string ParameterNameOwnerPartDisplayMode = "OwnerPartDisplayMode";
        public const string ParameterNameOwnerPartId = "OwnerPartId";
        public const string ParameterNamePairSwapID = "PairSwapID";
        public const string ParameterNameParamType = "ParamType";
        public const string ParameterNamePart = "Part";
        public const string ParameterNamePartCount = "PartCount";
        public const string ParameterNamePartDescription = "PartDescription";
        public const string ParameterNamePartFieldName = "PartFieldName";
        /// <summary>
        /// PartId uses "Id" while PartIDLocked uses "ID", so the two cannot be matched on a common
        /// "PartId" prefix under an ordinal comparison.
        /// </summary>
        public const string ParameterNamePartId = "PartId";
        public const string ParameterNamePartIDLocked = "PartIDLocked";
        public const string ParameterNamePartTypeCount = "PartTypeCount";
        public const string ParameterNamePartTypes = "PartTypes";
        public const string ParameterNamePinColor = "PinColor";
        public const string ParameterNamePinConglomerate = "PinConglomerate";
        public const string ParameterNamePinDesignatorPositionConglomerate = "PinDesignator_PositionConglomerate";
        public const string ParameterNamePinLength = "PinLength";
        public const string ParameterNamePinNamePositionConglomerate = "PinName_PositionConglomerate";
        public const string ParameterNamePinPackageLength = "PinPackageLength";
        public const string ParameterNamePinPropagationDelay = "PinPropagationDelay";
        public const string ParameterNamePinsMoveable = "PinsMoveable";
        public const string ParameterNamePrimaryConnectionPosition = "PrimaryConnectionPosition";
        public const string ParameterNameProcess = "Process";
        public const string ParameterNamePropsRevisionGUID = "PropsRevisionGUID";
        public const string ParameterNamePropsVaultGUID = "PropsVaultGUID";
        public const string ParameterNameRadius = "Radius";
        public const string ParameterNameReadOnlyState = "ReadOnlyState";
        /// <summary>
        /// "RECORDEX" begins with "RECORD", so a test that only checks for the prefix "RECORD"
        /// matches both keys.
        /// </summary>
        public const string ParameterNameRecord = "RECORD";
        public const string ParameterNameRecordEx = "RECORDEX";
        public const string ParameterNameReferenceZonesOn = "ReferenceZonesOn";
        public const string ParameterNameReferenceZoneStyle = "ReferenceZoneStyle";
        public const string ParameterNameReleaseItemGUID = "ReleaseItemGUID";
        public const string ParameterNameReleaseVaultGUID = "ReleaseVaultGUID";
        /// <summary>
        /// Reserved1, Reserved2 and Reserved3 are three separate keys with no other meaning given
        /// in this class.
        /// </summary>
        public const string ParameterNameReserved1 = "Reserved1";
        public const string ParameterNameReserved2 = "Reserved2";
        public const string ParameterNameReserved3 = "Reserved3";
        public const string ParameterNameRevision = "Revision";
        public const string ParameterNameRevisionGUID = "RevisionGUID";
        public const string ParameterNameRevisionNamingSchemeGUID = "RevisionNamingSchemeGUID";
        public const string ParameterNameRotation = "Rotation";
        public const string ParameterNameRoutingPriority = "RoutingPriority";
        public const string ParameterNameRoutingTrackWidth = "RoutingTrackWidth";
        public const string ParameterNameRoutingViaWidth = "RoutingViaWidth";
        public const string ParameterNameRTFStream = "RTFStream";
        public const string ParameterNameScaleFactor = "ScaleFactor";
        public const string ParameterNameSecondaryRadius = "SecondaryRadius";
        public const string ParameterNameSectionName = "SectionName";
        public const string ParameterNameSectionKey = "SectionKey";
        public const string ParameterNameSelection = "Selection";
        public const string ParameterNameSelectionMemory = "SelectionMemory";
        public const string ParameterNameSheet = "Sheet";
        public const string ParameterNameSheetCount = "SheetCount";
        public const string ParameterNameSheetNum = "SheetNum";
        public const string ParameterNameSheetNumberSpaceSize = "SheetNumberSpaceSize";
        public const string ParameterNameSheetPartFileName = "SheetPartFileName";
        public const string ParameterNameSheetStyle = "SheetStyle";
        public const string ParameterNameShowBorder = "ShowBorder";
        public const string ParameterNameShowDesignator = "ShowDesignator";
        public const string ParameterNameShowHiddenFields = "ShowHiddenFields";
        public const string ParameterNameShowHiddenPins = "ShowHiddenPins";
        public const string ParameterNameShowName = "ShowName";
        public const string ParameterNameShowNetName = "ShowNetName";
        public const string ParameterNameShowTemplateGraphics = "ShowTemplateGraphics";
        public const string ParameterNameSide = "Side";
        public const string ParameterNameSize = "Size";
        public const string ParameterNameSnapGridOn = "SnapGridOn";
        public const string ParameterNameSnapGridSize = "SnapGridSize";
        public const string ParameterNameSourceLibraryName = "SourceLibraryName";
        public const string ParameterNameStartAngle = "StartAngle";
        public const string ParameterNameStartLineShape = "StartLineShape";
        public const string ParameterNameStrikeOut = "StrikeOut";
        public const string ParameterNameStyle = "Style";
        public const string ParameterNameSuppressAll = "SuppressAll";
        /// <summary>
        /// "SwapIDPart" uses upper-case ID, while SwapId, SwapIdPair and SwapIdPin use Id. An
        /// ordinal comparison treats the two spellings as different.
        /// </summary>
        public const string ParameterNameSwapId = "SwapId";
        public const string ParameterNameSwapIdPair = "SwapIdPair";
        public const string ParameterNameSwapIdPart = "SwapIDPart";
        public const string ParameterNameSwapIdPin = "SwapIdPin";
        public const string ParameterNameSymbol = "Symbol";
        /// <summary>
        /// Five values, SymBol_Inner, SymBol_InnerEdge, SymBol_LineWidth, SymBol_Outer and
        /// SymBol_OuterEdge, spell "SymBol" with a capital B. Symbol, SymbolItemGUID,
        /// SymbolRevisionGUID, SymbolType and SymbolVaultGUID use a lower-case b.
        /// </summary>
        public const string ParameterNameSymbolInner = "SymBol_Inner";
        public const string ParameterNameSymbolInnerEdge = "SymBol_InnerEdge";
        public const string ParameterNameSymbolItemGUID = "SymbolItemGUID";
        public const string ParameterNameSymbolLineWidth = "SymBol_LineWidth";
        public const string ParameterNameSymbolOuter = "SymBol_Outer";
        public const string ParameterNameSymbolOuterEdge = "SymBol_OuterEdge";
        public const string ParameterNameSymbolRevisionGUID = "SymbolRevisionGUID";
        public const string ParameterNameSymbolType = "SymbolType";
        public const string ParameterNameSymbolVaultGUID = "SymbolVaultGUID";
        public const string ParameterNameSystemFont = "SystemFont";
        public const string ParameterNameTableSize = "TableSize";
        public const string ParameterNameTargetFileName = "TargetFileName";
        public const string ParameterNameTemplateFileName = "TemplateFileName";
        public const string ParameterNameTemplateItemGUID = "TemplateItemGUID";
        public const string ParameterNameTemplateRevisionGUID = "TemplateRevisionGUID";
        public const string ParameterNameTemplateRevisionHRID = "TemplateRevisionHRID";
        public const string ParameterNameTemplateVaultGUID = "TemplateVaultGUID";
        public const string ParameterNameTemplateVaultHRID = "TemplateVaultHRID";
        public const string ParameterNameText = "Text";
        public const string ParameterNameTextColor = "TextColor";
        public const string ParameterNameTextField = "TextField";
        public const string ParameterNameTextFontID = "TextFontID";
        public const string ParameterNameTextHorzAnchor = "TextHorzAnchor";
        public const string ParameterNameTextMargin = "TextMargin";
        public const string ParameterNameTextStyle = "TextStyle";
        public const string ParameterNameTextVertAnchor = "TextVertAnchor";
        public const string ParameterNameTitle = "Title";
        public const string ParameterNameTitleBlockOn = "TitleBlockOn";
        public const string ParameterNameTransparent = "Transparent";
        public const string ParameterNameUnderline = "Underline";
        public const string ParameterNameUnderlineColor = "UnderlineColor";
        public const string ParameterNameUnionIndex = "UnionIndex";
        public const string ParameterNameUniqueID = "UniqueID";
        public const string ParameterNameURL = "URL";
        public const string ParameterNameUseComponentLibrary = "UseComponentLibrary";
        public const string ParameterNameUseCustomSheet = "UseCustomSheet";
        public const string ParameterNameUseMBCS = "UseMBCS";
        public const string ParameterNameVaultGUID = "VaultGUID";
        public const string ParameterNameVersion = "Version";
        public const string ParameterNameVisibleGridOn = "VisibleGridOn";
        public const string ParameterNameVisibleGridSize = "VisibleGridSize";
        public const string ParameterNameWeight = "Weight";
        public const string ParameterNameWidth = "Width";
        public const string ParameterNameWordWrap = "WordWrap";
        public const string ParameterNameWorkspaceOrientation = "WorkspaceOrientation";
        /// <summary>
        /// X, Y, XSize and YSize are the shortest keys here. Because they are plain letters, a
        /// prefix test for "X" would also match XSize.
        /// </summary>
        public const string ParameterNameX = "X";
        public const string ParameterNameXSize = "XSize";
        public const string ParameterNameY = "Y";
        public const string ParameterNameYSize = "YSize";
    }
}
