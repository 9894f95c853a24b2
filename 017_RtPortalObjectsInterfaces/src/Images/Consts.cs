/*
 * Gives named Int32 constants, one per icon or state, so that other code can choose an image by
 * name instead of by number. The class holds only compile-time constants: no methods, no instance
 * state, and no order of use. Many names share one value, so the mapping from name to number runs
 * many-to-one and a number cannot be turned back into a single name. cNoImageIndex is the only
 * negative value and is the marker for "no image".
 */
using System;

namespace Images
{
	/// <summary>
	/// Because every member is const, C# copies each value into the code of any caller at compile
	/// time, so changing a number here only takes effect in other assemblies once they are rebuilt.
	/// Names that share a value cannot both appear as case labels in one switch, because the
	/// compiler rejects duplicate case values.
	/// </summary>
	public  class Consts
	{
	/// <summary>
	/// Every other constant in this class is 1 or more, so a test of index &lt; 0 picks out this
	/// marker and nothing else.
	/// </summary>
	public const Int32	cNoImageIndex = -1;
	public const Int32	cImageIndexProject = 60;
	public const Int32	cImageIndexProjectCompile  = 210;
	/// <summary>
	/// Value 6 is also used by cImageIndexFreeDocumentsProject, cImageIndexConnectiveList,
	/// cImageIndexErrorList and cImageIndexFolder_NoError, so these all show the same picture.
	/// </summary>
	public const Int32	cImageFolder = 6;
	/// <summary>
	/// Open, close and new-from-existing take the consecutive values 68, 69 and 70.
	/// </summary>
	public const Int32 cImageOpenDocument = 68;
	public const Int32 cImageCloseDocument = 69;
	public const Int32 cImageNewFromExistingDocument = 70;
	public const Int32	cImageParts = 40;
	public const Int32	cImageGenericParts = 59;
	public const Int32	cImageIndexVHDL = 44;
	public const Int32	cImageIndexWorkspace = 54;
	public const Int32	cImageIndexWorkspace2 = 55;
	public const Int32	cImageIndexPcbLayer = 51;
	public const Int32 cImageIndexEmptySection = 9;
	/// <summary>
	/// These values sit at 262 and 264 to 267; 263 in between is taken by
	/// cImageIndexManagedOutputJob further down.
	/// </summary>
	public const Int32 cImageIndexCamJob = 262;
	public const Int32 cImageIndexPcbLayerSet = 264;
	public const Int32 cImageIndexIteratedPcbLayer = 265;
	public const Int32 cImageIndexPrintoutSet = 266;
	public const Int32 cImageIndexDrillPrintoutSet = 267;
	public const Int32 cImageIndexFreeDocumentsProject = 6;
	/// <summary>
	/// The plain and CS project names both hold 56, so they cannot be told apart by value.
	/// </summary>
	public const Int32	cImageIndexPCBProject = 56;
	public const Int32	cImageIndexCSPCBProject = 56;
	public const Int32	cImageIndexEmbeddedProject = 58;
	public const Int32	cImageSearch = 38;
	public const Int32	cImageSearchSelected = 39;
	public const Int32	cImageIndexPCB = 52;
	public const Int32	cImageIndexSitus = 75;
	public const Int32	cImageIndexPCBVariant = 53;
	public const Int32 cImageIndexPCBConfiguration = 208;
	public const Int32	cImageIndexParameter = 24;
	public const Int32 cImageIndexDocumentList = 26;
	public const Int32 cImageIndexServerParameter = 351;
	/// <summary>
	/// Value 62 appears three times: here, on cImageIndexTextFile, and on
	/// cVcsImageNotInVersionControl.
	/// </summary>
	public const Int32	cImageIndexGenericDocument = 62;
	public const Int32	cImageIndexTextFile = 62;
	public const Int32	cImageIndexGenericDocuments = 215;
	public const Int32	cImageIndexSheetSymbolList = 30;
	public const Int32	cImageIndexPartList = 32;
	public const Int32	cImageIndexPinList = 5;
	public const Int32	cImageIndexTextFrameList = 28;
	public const Int32	cImageIndexWave = 25;
	/// <summary>
	/// Tick is 3, which cImageIndexRoom also uses. Cross is 4, which cImageIndexConnective,
	/// cImageIndexViolation, cImageIndexModification and cImageIndexDifference reuse.
	/// </summary>
	public const Int32	cImageIndexTick = 3;
	public const Int32	cImageIndexCross = 4;
	public const Int32	cImageIndexAuto = 180;
	public const Int32	cImageIndexConnective = 4;
	public const Int32	cImageIndexConnectiveList = 6;
	/// <summary>
	/// Value 115 is shared with cImageIndexViewsControlPanels.
	/// </summary>
	public const Int32	cImageIndexFlattenedHierarchy = 115;
	public const Int32	cImageIndexCrossSheetGroup = 8;
	public const Int32	cImageIndexNet = 1;
	public const Int32	cImageIndexBus = 21;
	public const Int32	cImageIndexPart = 2;
	public const Int32	cImageIndexDatabasePart = 145;
	public const Int32	cImageIndexComponent = 20;
	public const Int32	cImageIndexPcbFootprint = 253;
	/// <summary>
	/// Footprint and deleted footprint both hold 36, so a deleted footprint gets the same picture
	/// as a live one.
	/// </summary>
	public const Int32	cImageIndexFootprint = 36;
	public const Int32	cImageIndexPCB3D = 106;
	public const Int32	cImageIndexDeletedFootprint = 36;
	public const Int32	cImageIndexSubPart = 2;
	public const Int32	cImageIndexImplementation = 8;
	public const Int32	cImageIndexSheetSymbol = 13;
	public const Int32	cImageIndexOffSheetSheetSymbol = 88;
	public const Int32	cImageIndexTextFrame = 18;
	public const Int32	cImageIndexNote = 136;
	public const Int32	cImageIndexPin = 19;
	public const Int32	cImageIndexPad = 41;
	/// <summary>
	/// Hidden name reuses the pin value 19.
	/// </summary>
	public const Int32	cImageIndexHiddenName = 19;
	public const Int32	cImageIndexNetLabel = 22;
	public const Int32	cImageIndexHyperlink = 260;
	public const Int32	cImageIndexPowerObject = 16;
	public const Int32	cImageIndexPort = 17;
	public const Int32	cImageIndexCrossSheetConnector = 91;
	public const Int32	cImageIndexSheetEntry = 14;
	public const Int32	cImageIndexViolation = 4;
	public const Int32	cImageIndexComponentMapping = 2;
	public const Int32	cImageIndexComponentMapManager = 8;
	public const Int32	cImageIndexVariantManager = 8;
	public const Int32	cImageIndexVHDLEntity = 8;
	public const Int32	cImageIndexModification = 4;
	public const Int32	cImageIndexModificationList = 9;
	public const Int32	cImageIndexDifference = 4;
	public const Int32	cImageIndexDifferenceList = 8;
	public const Int32	cImageIndexNetParameter = 24;
	/// <summary>
	/// Value 15 is shared by every processor constant set to 15 here and below, and also by
	/// cImageIndexSchematicSheet and cImageIndexOpenBusDocument.
	/// </summary>
	public const Int32 cImageIndexSchematicSheetProcessor = 15;
	public const Int32 cImageIndexSchematicLibraryProcessor = 15;
	public const Int32 CImageIndexEdifDocumentProcessor = 15;
	public const Int32 cImageIndexEdifLibraryProcessor = 15;
	public const Int32 CImageIndexCUPLDocumentProcessor = 63;
	public const Int32 cImageIndexSimModel = 217;
	public const Int32 cImageIndexScriptDocumentProcessor = 65;
	/// <summary>
	/// The script document has its own value, 326, while the script document processor and the BOM
	/// template document above both hold 65.
	/// </summary>
	public const Int32 cImageIndexScriptDocument = 326;
	public const Int32 cImageIndexBOMTemplateDocument = 65;
	public const Int32 cImageIndexProjectTemplateDocument = 321;
	public const Int32 cImageIndexProjectDocument = 327;
	public const Int32 cImageIndexDatasheetDocument = 324;
	public const Int32 cImageIndexLayerStack = 332;
	public const Int32 cImageIndexDraftsmanDocumentTemplate = 333;
	public const Int32 cImageIndexDraftsmanSheetTemplate = 334;
    public const Int32 cImageIndexProjectReviewPackage = 341;
    public const Int32 CImageIndexVHDLDocumentProcessor = 15;
	public const Int32 CImageIndexVHDLModelLibraryProcessor = 15;
	public const Int32 cImageIndexNetlistFileProcessor = 15;
	public const Int32 cImageIndexBoardProcessor = 15;
	public const Int32 cImageIndexAdvSimDocumentProcessor = 15;
	public const Int32 cImageIndexSpatialAnalyser = 15;
	public const Int32 cImageIndexBusSection = 92;
	public const Int32 cImageIndexBusElement = 34;
	public const Int32 cImageIndexErrorList = 6;
	public const Int32 cImageIndexSpatialLine = 1;
	/// <summary>
	/// Value 7 is shared by the component, net and differential pair class names and by
	/// cImageIndexFolder_Warning, while a single differential pair has 337.
	/// </summary>
	public const Int32 cImageIndexComponentClass = 7;
	public const Int32 cImageIndexNetClass = 7;
	public const Int32 cImageIndexDifferentialPair = 337;
    public const Int32	cImageIndexDifferentialPairClass = 7;
	public const Int32	cImageIndexRule = 2;
	public const Int32	cImageIndexRoom = 3;
	public const Int32	cImageIndexHarnessConnector = 148;
	public const Int32	cImageIndexHarnessEntry = 149;
	/// <summary>
	/// The folder ladder runs 6, 7, 8, 9 for NoError, Warning, Error and Fatal, and the marker
	/// ladder below runs 71, 72, 73, 74. Adding 65 therefore maps a folder value to its marker for
	/// these four, for example 8 + 65 = 73. Suppressed breaks the pattern: 258 + 65 gives 323,
	/// which is cImageIndexDatasheetCatalog and not the suppressed marker 259.
	/// </summary>
	public const Int32	cImageIndexFolder_NoError = 6;
	public const Int32	cImageIndexFolder_Warning = 7;
	public const Int32	cImageIndexFolder_Error = 8;
	public const Int32	cImageIndexFolder_Fatal = 9;
	/// <summary>
	/// Suppressed sits at 258, apart from the run 6 to 9, so a range test such as value &gt;= 6
	/// &amp;&amp; value &lt;= 9 leaves it out.
	/// </summary>
	public const Int32	cImageIndexFolder_Suppressed = 258;
	public const Int32	cImageIndexMarker_NoError = 71;
	public const Int32	cImageIndexMarker_Warning = 72;
	public const Int32	cImageIndexMarker_Error = 73;
	public const Int32	cImageIndexMarker_Fatal = 74;
	/// <summary>
	/// The suppressed marker is 259, one above the suppressed folder, and not in the 71 to 74 run.
	/// </summary>
	public const Int32	cImageIndexMarker_Suppressed = 259;
	public const Int32	cImageIndexGeneratedPage = 33;
	public const Int32	cImageIndexPrintView = 61;
	public const Int32	cImageIndexPrintViewDisabled = 261;
	public const Int32	cImageIndexPrinterJob = 67;
	public const Int32	cImageIndexPrinter = 49;
	public const Int32	cImageIndexOutput = 61;
	public const Int32	cImageIndexOutputJobsCatalog = 67;
	/// <summary>
	/// This fills 263, the gap left in the 262 to 267 run near the top of the class.
	/// </summary>
	public const Int32 cImageIndexManagedOutputJob = 263;
	/// <summary>
	/// The off-sheet values run 77 to 84 for part to power object, then jump to 93 and 101. The
	/// off-sheet sheet symbol is declared separately above with 88.
	/// </summary>
	public const Int32	cImageIndexOffSheetPart = 77;
	public const Int32	cImageIndexOffSheetBus = 78;
	public const Int32	cImageIndexOffSheetNet = 79;
	public const Int32	cImageIndexOffsheetPin = 80;
	public const Int32	cImageIndexOffsheetPort = 81;
	public const Int32	cImageIndexOffSheetSheetEntry = 82;
	public const Int32	cImageIndexOffSheetNetLabel = 83;
	public const Int32	cImageIndexOffSheetPowerObject = 84;
	public const Int32 cImageIndexOffSheetBusSection = 93;
	public const Int32 cImageIndexOffSheetCrossSheet = 101;
	public const Int32	cImageIndexDownArrow = 89;
	public const Int32	cImageIndexDownArrow_Highlight = 90;
	public const Int32	cImageIndexDatabase = 94;
	public const Int32	cImageIndexTableLink = 96;
	public const Int32	cImageIndexTableLinkSelected = 97;
	public const Int32	cImageIndexRedMinus = 98;
	public const Int32	cImageIndexGreenPlus = 99;
	public const Int32	cImageIndexCompiledIntegratedLibrary = 100;
	public const Int32	cImageIndexBlueTriangle = 102;
	public const Int32	cImageIndexGrayTriangle = 103;
	public const Int32	cImageIndexGrayMinus = 104;
	public const Int32	cImageIndexGrayPlus = 105;
	public const Int32 cImageIndexHardDevice = 107;
	public const Int32	cImageIndexProjectVariant = 108;
	public const Int32	cImageIndexSearchError = 110;
	public const Int32	cImageIndexFindInFiles = 111;
	public const Int32	cImageIndexReplaceInFiles = 112;
	public const Int32 cImageIndexViewsDocuments = 113;
	public const Int32	cImageIndexViewsPanels = 114;
	public const Int32	cImageIndexViewsControlPanels = 115;
	public const Int32 cImageIndexFadedCross = 116;
	public const Int32 cImageIndexBlueTick = 117;
	/// <summary>
	/// Constraint reuses 24, the same value as cImageIndexParameter and cImageIndexNetParameter.
	/// </summary>
	public const Int32 cImageIndexConstraint = 24;
	public const Int32 cImageIndexConstraintFile = 119;
	public const Int32 cImageIndexConfiguration = 121;
	public const Int32 cImageIndexHarnessDefinition = 147;
	/// <summary>
	/// Value 137 is also cImageIndexPCBComponentMask.
	/// </summary>
	public const Int32 cImageIndexHarnessError = 137;
	public const Int32 cImageIndexSheetEntryPortLink = 120;
	public const Int32 cImageIndexSchematicSheet = 15;
	public const Int32 cImageIndexOpenBusDocument = 15;
	/// <summary>
	/// No-ERC and remove-parameter both hold 23.
	/// </summary>
	public const Int32	cImageIndexNoERC = 23;
	public const Int32	cImageIndexRemoveSchParameter = 23;
	public const Int32	cImageIndexOrangeExclamation = 122;
	/// <summary>
	/// The four copper colours take the consecutive values 123 to 126.
	/// </summary>
	public const Int32	cImageIndexConnectedCopperAmber = 123;
	public const Int32	cImageIndexConnectedCopperGreen = 124;
	public const Int32	cImageIndexConnectedCopperRed = 125;
	public const Int32	cImageIndexConnectedCopperYellow = 126;
	/// <summary>
	/// The PCB primitive values run 127 to 135, and the mask values below run 137 to 144. The masks
	/// do not sit at a fixed offset from the primitives listed here; for example, pad is 131 while
	/// pad mask is 138.
	/// </summary>
	public const Int32	cImageIndexPCBArc = 127;
	public const Int32	cImageIndexPCBComp = 128;
	public const Int32	cImageIndexPCBFill = 129;
	public const Int32 cImageIndexPCBFreePrimitives = 130;
	public const Int32	cImageIndexPCBPad = 131;
	public const Int32	cImageIndexPCBRegion = 132;
	public const Int32	cImageIndexPCBPoly = 133;
	public const Int32	cImageIndexPCBTrack = 134;
	public const Int32	cImageIndexPCBVia = 135;
	public const Int32	cImageIndexPCBComponentMask = 137;
	public const Int32	cImageIndexPCBPadMask = 138;
	public const Int32	cImageIndexPCBTrackMask = 139;
	public const Int32	cImageIndexPCBFillMask = 140;
	public const Int32	cImageIndexPCBPolygonMask = 141;
	public const Int32	cImageIndexPCBViaMask = 142;
	public const Int32	cImageIndexPCBArcMask = 143;
	public const Int32	cImageIndexPCBTextMask = 144;
	public const Int32	cImageIndexPCBFloorShadow = 207;
	public const Int32	cImageIndexGreenRecycle = 146;
	public const Int32	cImageIndexOrangeQuestion = 150;
	public const Int32	cImageIndexDeviceSheet = 151;
	public const Int32	cImageIndexDeviceSheetFolder = 152;
	public const Int32	cImageIndexHighLevelCodeEntry = 153;
	/// <summary>
	/// Symbol, routine and memory all hold 155.
	/// </summary>
	public const Int32 cImageIndexHighLevelCodeSymbol = 155;
	public const Int32 cImageIndexHighLevelCodeRoutine = 155;
	public const Int32 cImageIndexHighLevelCodeMemory = 155;
	public const Int32	cImageIndexRelease = 11;
	public const Int32	cImageIndexPDF = 154;
	public const Int32	cImageIndexFiles = 42;
	public const Int32	cImageIndexPublishToWeb = 156;
	public const Int32	cImageIndexMultimedia = 209;
	public const Int32	cImageIndexRevision = 157;
	public const Int32	cImageIndexHistory = 158;

	/// <summary>
	/// The values in this group range from 114 to 313 and are not in one run. The unified library
	/// reuses 114, the value of cImageIndexViewsPanels.
	/// </summary>
	public const Int32	cImageIndexMorfikConnector = 268;
	public const Int32	cImageIndexMorfikUrl = 269;
	public const Int32	cImageIndexDeployUrl = 270;
	public const Int32	cImageIndexRichText	= 271;
	public const Int32	cImageIndexTextDocumentLibrary = 272;
	public const Int32	cImageIndexContentCart = 276;
	public const Int32	cImageIndexSharedFolder = 205;
	public const Int32	cImageIndexBinaryCatalog = 286;
	public const Int32	cImageIndex3dLibrary = 302;
	public const Int32	cImageIndexPCBBlockLibrary = 313;
	public const Int32	cImageIndexUnifiedLibrary = 114;
	/// <summary>
	/// This name is used as it stands, and its value 118 is not shared with any other constant
	/// here.
	/// </summary>
	public const Int32	cImgaeIndexComponentCategory = 118;

	/// <summary>
	/// The supplier, factory, warehouse and coin entries take 182 to 186, and most region codes
	/// follow from 187 to 198. Russia sits at 314, which cVcsImageSavingToCloud also holds. CA, NZ
	/// and SG take 338 to 340, and IN to VN take 360 to 363, so the regions cannot be walked as one
	/// numeric range.
	/// </summary>
	public const Int32	cImageIndex_SupplierPart = 182;
	public const Int32	cImageIndex_Factory = 183;
	public const Int32	cImageIndex_Warehouse = 184;
	public const Int32	cImageIndex_Coin = 185;
	public const Int32	cImageIndex_Coins = 186;
	public const Int32	cImageIndex_US = 187;
	public const Int32	cImageIndex_AU = 188;
	public const Int32	cImageIndex_CH = 189;
	public const Int32	cImageIndex_CN = 190;
	public const Int32	cImageIndex_DK = 191;
	public const Int32	cImageIndex_EU = 192;
	public const Int32	cImageIndex_UK = 193;
	public const Int32	cImageIndex_HK = 194;
	public const Int32	cImageIndex_JP = 195;
	public const Int32	cImageIndex_KR = 196;
	public const Int32	cImageIndex_RU = 314;
	public const Int32	cImageIndex_SE = 197;
	public const Int32	cImageIndex_TW = 198;
	public const Int32	cImageIndex_CA = 338;
	public const Int32	cImageIndex_NZ = 339;
	public const Int32	cImageIndex_SG = 340;
	public const Int32	cImageIndex_IN = 360;
	public const Int32	cImageIndex_PL = 361;
	public const Int32	cImageIndex_UA = 362;
	public const Int32	cImageIndex_VN = 363;
	/// <summary>
	/// The four lifecycle stages take the consecutive values 199 to 202, in the order they are
	/// declared.
	/// </summary>
	public const Int32	cImageIndex_InDesign = 199;
	public const Int32	cImageIndex_InPrototype = 200;
	public const Int32	cImageIndex_Production = 201;
	public const Int32	cImageIndex_EndOfLife = 202;
	public const Int32	cImageIndexFPGAProject = 57;
	public const Int32	cImageIndexHarnessDefinitionProblem = 159;
	/// <summary>
	/// Version-control states mostly fall in 160 to 177, with repeats: 163 serves conflict,
	/// inconsistent and modified-and-locked-by-someone-else, and 175 serves scheduled-for-deletion
	/// and missing. A state therefore cannot be recovered from its image value alone.
	/// </summary>
	public const Int32	cVcsImageNoModification = 160;
	public const Int32	cVcsImageModified = 161;
	public const Int32	cVcsImageOutOfDate = 162;
	public const Int32	cVcsImageConflict = 163;
	public const Int32	cVcsImageInconsistent = 163;
	public const Int32	cVcsImageCheckedOutByMe = 164;
	public const Int32	cVcsImageLockedBySomeoneElse = 167;
	public const Int32	cVcsImageLockedByMe = 168;
	public const Int32	cVcsImageModifiedAndLockedByMe = 169;
	public const Int32	cVcsImageModifiedAndLockedBySomeoneElse = 163;
	public const Int32	cVcsImageScheduledForDeletion = 175;
	public const Int32	cVcsImageMissing = 175;
	public const Int32	cVcsImageScheduledForAddition = 176;
	public const Int32	cVcsImageRefreshing = 177;
	/// <summary>
	/// Not-in-version-control reuses 62, the generic document value, not a number from the 160 to
	/// 177 run.
	/// </summary>
	public const Int32	cVcsImageNotInVersionControl = 62;
	public const Int32	cVcsImageImport = 211;
	public const Int32	cVcsImageTag = 212;
	public const Int32	cVcsImageSavingToCloud = 314;
	public const Int32	cVcsImageUpdated = 342;
	/// <summary>
	/// The six sync states take the consecutive values 344 to 349.
	/// </summary>
	public const Int32	cSyncImageSynchronized = 344;
	public const Int32	cSyncImageSynchronizing = 345;
	public const Int32	cSyncImageOutOfDate = 346;
	public const Int32	cSyncImageConflict = 347;
	public const Int32	cSyncImageAccessDenied = 348;
	public const Int32	cSyncImageOffline = 349;
	public const Int32	cImageIndexOpenFileModified = 178;
	public const Int32	cImageIndexOpenFile = 179;
	public const Int32	cImageIndex_SoftwareUpdate = 204;
	/// <summary>
	/// User 297 and group 295 match cImageIndexUser and cImageIndexRole further down.
	/// </summary>
	public const Int32	cImageIndex_User = 297;
	public const Int32	cImageIndex_Group = 295;
	public const Int32	cImageIndex_LabFeature = 206;
	public const Int32	cImageIndex_Owner = 299;
	public const Int32	cImageIndex_Public = 298;
	public const Int32	cImageIndex_Collaborator = 306;
	public const Int32	cImageIndexReleasedItem = 213;
	public const Int32	cImageIndexReleasedItemRevision = 214;
	public const Int32	cImageIndexReleaseVault = 216;
	/// <summary>
	/// Category and folder both hold 218.
	/// </summary>
	public const Int32	cImageIndexReleaseVaultCategory = 218;
	public const Int32	cImageIndexReleaseVaultFolder = 218;
	public const Int32	cImageIndexPreferences = 10;
	/// <summary>
	/// Server, workspace and shared-with-me each have active and inactive values: 352/353, 354/355
	/// and 358/359. Errors sit at 356 and 357, outside those pairs. Shared-with-me has no error
	/// entry, and the release workspace stands alone at 364.
	/// </summary>
	public const Int32 cImageIndexServerActive = 352;
	public const Int32 cImageIndexServerInactive = 353;
	public const Int32 cImageIndexServerError = 356;
	public const Int32 cImageIndexWorkspaceActive = 354;
	public const Int32 cImageIndexWorkspaceInactive = 355;
	public const Int32 cImageIndexWorkspaceError = 357;
	public const Int32 cImageIndexReleaseWorkspace = 364;
	public const Int32 cImageIndexSharedWithMeActive = 358;
	public const Int32 cImageIndexSharedWithMeInactive = 359;
	public const Int32 cImageIndexMelnotroComponent = 247;
	public const Int32 cImageIndexPcbComponent = 246;
	public const Int32 cImageIndexSymbol = 245;
	public const Int32 cImageIndexSimulationModel = 232;
	public const Int32 cImageIndexSIModel = 242;
	public const Int32 cImageIndexPCBDocument = 228;
	public const Int32 cImageIndexSchSheet = 230;
	public const Int32 cImageIndexSchTemplate = 308;
	public const Int32 cImageIndexOpenBus = 223;
	public const Int32 cImageIndexPartChoiceList = 257;
	public const Int32 cImageIndexMorfikPackage = 248;
	public const Int32 cImageIndexWebResource = 249;
	public const Int32 cImageIndexWebItem = 252;
	public const Int32 cImageIndexPCBDesign = 227;
	public const Int32 cImageIndexFpgaDesign = 222;
	public const Int32 cImageIndexEmbeddedDesign = 221;
	public const Int32 cImageIndexMorfikXAppDesign = 250;
	public const Int32 cImageIndexPCBBlank = 225;
	public const Int32 cImageIndexPCBAssembly = 224;
	public const Int32 cImageIndexMorfikXAppImage = 251;
	/// <summary>
	/// Set reuses the image value 251.
	/// </summary>
	public const Int32 cImageIndexMorfikXAppSet = 251;
	public const Int32 cImageIndexUnknownContentType = 273;
	public const Int32 cImageIndexPreferencesContentType = 275;
	public const Int32 cImageIndexBinaryFile = 285;
    public const Int32 cImageIndexRoles = 294;
	public const Int32 cImageIndexRole = 295;
	public const Int32 cImageIndexUsers = 296;
	public const Int32 cImageIndexUser = 297;
	public const Int32 cImageIndexReleaseItem = 300;
	public const Int32 cImageIndex3dModel = 301;
	public const Int32 cImageIndexCmpTemplate = 307;
	public const Int32 cImageIndexPCBBlock = 312;
	public const Int32 cImageIndexSchematicSheetsCatalog = 239;
	public const Int32 cImageIndexDesignTemplatesCatalog = 240;
	public const Int32 cImageIndexSchTemplatesCatalog = 255;
	public const Int32 cImageIndexComponentLibrary = 219;
	public const Int32 cImageIndexPCBComponentLibrary = 226;
	public const Int32 cImageIndexSymbolLibrary = 234;
	public const Int32 cImageIndexSimulationLibrary = 231;
	public const Int32 cImageIndexSignalIntegrityModelsLibrary = 256;
	public const Int32 cImageIndexWebContentLibrary = 235;
	public const Int32 cImageIndexPreferencesCatalog = 274;
	public const Int32 cImageIndexBOMTemplateCatalog = 330;
	public const Int32 cImageIndexProjectTemplateCatalog = 320;
	public const Int32 cImageIndexProjectCatalog = 329;
	public const Int32 cImageIndexProjectFolder = 328;
	public const Int32 cImageIndexScriptCatalog = 325;
	public const Int32 cImageIndexDatasheetCatalog = 323;
	public const Int32 cImageIndexLayerStackCatalog = 331;
	public const Int32 cImageIndexDraftsmanTemplateCatalog = 335;
	public const Int32 cImageIndexComponentTemplateCatalog = 336;
	public const Int32 cImageIndexDesignContentZone = 220;
	public const Int32 cImageIndexComponentManagementZone = 238;
	/// <summary>
	/// Value 241 is shared by the plugin, device class and data class zones.
	/// </summary>
	public const Int32 cImageIndexPluginZone = 241;
	public const Int32 cImageIndexProductionReleaseZone = 229;
	public const Int32 cImageIndexWebApplicationDeploymentZone = 236;
	public const Int32 cImageIndexMorfikPackageZone = 237;
	public const Int32 cImageIndexGenericSharedFolder = 233;
	public const Int32 cImageIndexDeviceClassZone = 241;
	public const Int32 cImageIndexDataClassZone = 241;
	public const Int32 cImageIndexComponentType = 350;
	public const Int32 cImageIndexRedCross = 243;
	public const Int32 cImageIndexBlackCross = 244;
	/// <summary>
	/// This holds 254, which differs from cImageSearch (38) and cImageSearchSelected (39) near the
	/// top, so the two search names are not interchangeable.
	/// </summary>
	public const Int32 cImageIndexSearch = 254;
	public const Int32 cImageIndexLockedItems = 283;
	public const Int32 cImageIndexFileLessComponentsCategory = 284;
    /// <summary>
    /// Value 300 is also cImageIndexReleaseItem.
    /// </summary>
    public const Int32 cImageApprovalRequestFolder = 300;
  	/// <summary>
  	/// Tag at 315 and the SL diagram values at 316, 317, 319 and 322 are scattered among the
  	/// catalog values 320 to 336 and do not form their own run.
  	/// </summary>
  	public const Int32 cImageIndexTag = 315;
  	public const Int32 cImageIndexSLDiagramModule = 316;
	public const Int32 cImageIndexSLDiagramModuleList = 317;
	public const Int32 cImageIndexSLDiagramConnector = 319;
	public const Int32 cImageIndexSLDiagramHarness = 322;
	}
}
