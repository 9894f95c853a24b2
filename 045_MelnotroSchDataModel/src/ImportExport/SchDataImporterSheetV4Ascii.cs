/*
 * Reads a version 4 ASCII schematic sheet through the shared serializer, one labelled token or
 * line at a time, and fills the sheet with its settings, a component library cache, system
 * parameters and graphical objects. Run drives the whole read: a header line and a weight set up
 * progress reporting, then three version sections are read in file order, and each section must
 * consume exactly the tokens that come before the next one. Components built from the library
 * section go into a cache list, which the later Version 2.0 section walks again by position and
 * which is finally handed to the event handler. Object creation, post-import updates, alignment
 * and simulation setup go first through the optional event handler, with a built-in factory or no
 * action when there is none. The font translator in the font manager singleton is reset and filled
 * here, so font numbers read later from the file can be mapped.
 */
using Melnotro.Sch.DataModel.Events;
using Melnotro.Sch.DataModel.FileFormats;
using Melnotro.Sch.DataModel.FontManager;
using Melnotro.Sch.DataModel.Iterator;
using Melnotro.Sch.DataModel.Objects;
using RT_SchDataModel;
using Rt_Schematic;
using RT_Workspace;
using System;
using System.IO;

namespace Melnotro.Sch.DataModel.ImportExport
{
    /// <summary>
    /// Importer bound to one sheet; every Import_ call advances the same serializer position, so
    /// the order of calls across all methods here must match the file layout exactly.
    /// </summary>
    public class SchDataImporterSheetV4Ascii : SchDataImporterExporterBase
    {
        /// <summary>
        /// Same sheet object that is passed to the base constructor, kept here so the import
        /// methods can set sheet properties and look up its parameters directly.
        /// </summary>
        private readonly RT_SchDataModel.ISchDataSheet sheet;

        // ------------------------------------------------------------------
        // Constructor
        // ------------------------------------------------------------------
        public SchDataImporterSheetV4Ascii(RT_SchDataModel.ISchDataSheet sheet, string fileName, RT_SchDataModel.ISchDataSerializer serializer, RT_SchDataModel.IDataModelEventHandler eventHandler)
            : base(sheet, fileName, serializer, eventHandler)
        {
            this.sheet = sheet;
        }

        // ------------------------------------------------------------------
        // Virtual Methods
        // ------------------------------------------------------------------
        public override void Run()
        {
            // base.Run comes first, before any token is read. The header line is only consumed,
            // and its text is not checked. The weight read next is the total that InitializeStatus
            // uses for the progress bar, which UpdateStatus calls then advance.
            base.Run();

            // Explicit line (to check the version, old and new)
            int weight;
            string text;
            Serializer.Import_FullLine(out text, "HEADER");
            weight = 0;
            Serializer.Import_LongInt(ref weight, "Weight");
            InitializeStatus(GetStatusString(), weight);
            try // try finally block need for FinalizeStatus
            {
                RT_SchDataModel.ISchDataObjectList cache;
                string version;

                // V1 reads the first version 1 sections and returns the component cache and the
                // sheet version token. V2 needs both, so the three calls cannot be reordered.
                ImportComponentsV1(out cache, out version);
                ImportComponentsV2(cache, version);
                ImportComponentsV3();

                // Runs only after all three sections are read, so the handler sees cache
                // components that already carry their Version 2.0 part-field parameters.
                UpdateComponentList(cache);

                // Sheet-level finishing steps. The display unit is forced to imperial after every
                // object has been imported, so it does not depend on any value read from the file.
                sheet.ResetPartsGeneralField();
                UpdateObjectAfterImport(sheet);
                sheet.SetDisplayUnit(TUnit.eImperial);
            }
            finally
            {
                FinalizeStatus();
            }
        }

        /// <summary>
        /// Tells the base class that this importer handles the V4 file format.
        /// </summary>
        protected override RT_SchDataModel.TFileFormatVersion GetVersion()
        {
            return RT_SchDataModel.TFileFormatVersion.eVersionV4;
        }

        // ------------------------------------------------------------------
        // Sub Methods: Single component
        // ------------------------------------------------------------------
        private void ImportPartDataV15(ISchDataComponent component)
        {
            // Called for every top-level spatial object in V2; objects that are not components
            // arrive as null and are skipped without reading anything, so the file must hold one
            // part block per component in iteration order.
            if (component == null)
            {
                return;
            }

            // The "Part" token only opens the block; its value is dropped.
            string dummy = string.Empty;
            Serializer.Import_String(ref dummy, "Part");

            uint areaColor = 0;
            Serializer.Import_Color(ref areaColor, "AreaColor");
            component.SetAreaColor(areaColor);
            uint color = 0;
            Serializer.Import_Color(ref color, "Color");
            component.SetColor(color);
            uint pinColor = 0;
            Serializer.Import_Color(ref pinColor, "PinColor");
            component.SetPinColor(pinColor);
            bool overideColors = false;
            Serializer.Import_Boolean(ref overideColors, "OverideColors");
            component.SetOverideColors(overideColors);
            bool displayFieldNames = false;
            Serializer.Import_Boolean(ref displayFieldNames, "DisplayFieldNames");
            component.SetDisplayFieldNames(displayFieldNames);

            // Parameters of component
            for (int i = 1; i <= 8; ++i)
            {
                // Reads eight extra part fields per placed component. For i = 1 the parameter is
                // named "Part Field9" with general field 109, and for i = 8 it is "Part Field16"
                // with 116. Each field is one "PartDescription" token followed by the parameter's
                // own serialized body.
                string data = string.Empty;
                Serializer.Import_String(ref data, "PartDescription");
                ISchDataParameter parameter = CreateObject((int)TObjectBinCode.eParameter) as ISchDataParameter;
                FileFormat.ImportFromFile(Serializer, parameter);
                // Type, name and general field are set after ImportFromFile, so these values
                // override anything the serialized body held.
                parameter.SetParamType(TParameterType.eTypeString);
                parameter.SetName("Part Field" + (i + 8).ToString());
                parameter.SetGeneralField(100 + i + 8);
                component.AddEx(parameter);
            }
        }

        /// <summary>
        /// Matches ImportPartDataV15 for junctions: a null (non-junction) object reads nothing, so
        /// the junction blocks must follow in the same iteration order. Each junction reads a
        /// header token and a locked flag.
        /// </summary>
        private void ImportJunctionDataV15(ISchDataJunction junction)
        {
            if (junction == null)
            {
                return;
            }

            string unknown = string.Empty;
            Serializer.Import_String(ref unknown, "Junction");
            bool locked = false;
            Serializer.Import_Boolean(ref locked, "Locked");
            junction.SetLocked(locked);

            // Update Status
            UpdateStatus(junction.CountAllLevels());
        }

        // ------------------------------------------------------------------
        // Sub Methods: Components (one for each version)
        // ------------------------------------------------------------------
        private void ImportComponentsV1(out RT_SchDataModel.ISchDataObjectList cache, out string version)
        {
            // 1. Read font table and component cache
            ImportFontTable();
            // Reads the version 1 part of the file in this exact order: font table, library cache,
            // name and address parameters, a reserved block with hot-spot grid settings, the
            // system font, the "Sheet" header, sheet settings, and last the sheet's own objects up
            // to "EndSheet". The cache is returned to Run for later sections.
            cache = ImportComponentCacheV10();

            // 3. Read name and address parameters
            ImportNameAddressParameters();
            // Token that opens the reserved block; its value is not used.
            string unknown = string.Empty;
            Serializer.Import_String(ref unknown, "Future");

            // 2. Read in the information in the " Datafile Help "
            bool hotSpotGridOn = false;
            Serializer.Import_Boolean(ref hotSpotGridOn, "HotSpotGridOn");
            sheet.SetHotSpotGridOn(hotSpotGridOn);
            int hotSpotGridSize = 0;
            Serializer.Import_Coord(ref hotSpotGridSize, "HotSpotGridSize");
            sheet.SetHotSpotGridSize(hotSpotGridSize);
            // This first "SheetStyle" byte is held back and applied only at the end of the method,
            // after the second "SheetStyle" value read further down has been set.
            byte sheetStyle = 0;
            Serializer.Import_Byte(ref sheetStyle, "SheetStyle");
            string unknown2 = string.Empty;
            Serializer.Import_String(ref unknown2, "EndFuture");

            // Read as a short integer and mapped through the translator that ImportFontTable
            // filled. A value of 0 or less leaves the sheet's system font unchanged.
            int documentFontId = 0;
            Serializer.Import_ShortInt(ref documentFontId, "SystemFont");

            // Translation (to the Font Manager)
            if (documentFontId > 0)
            {
                documentFontId = SchDataFontManager.Instance.GetFontIDInTranslator(documentFontId);
                sheet.SetSystemFont(documentFontId);
            }

            // 4. Read sheet instructions
            string sheetVersion = string.Empty;
            // The whole "Sheet" token is passed back as the version string; ImportComponentsV2
            // looks for "Version 2.0" in it.
            Serializer.Import_String(ref sheetVersion, "Sheet");
            version = sheetVersion;

            // 5. Read other Sheet settings
            TSheetDocumentBorderStyle borderStyle = TSheetDocumentBorderStyle.eBorderLine;
            Serializer.Import_SheetDocumentBorderStyle(ref borderStyle, "DocumentBorderStyle");
            sheet.SetDocumentBorderStyle(borderStyle);
            byte style = 0;
            Serializer.Import_Byte(ref style, "SheetStyle");
            sheet.SetSheetStyle((TSheetStyle)style);
            TSheetOrientation orientation = TSheetOrientation.eLandscape;
            Serializer.Import_SheetOrientation(ref orientation, "WorkspaceOrientation");
            sheet.SetWorkspaceOrientation(orientation);
            bool borderOn = false;
            Serializer.Import_Boolean(ref borderOn, "BorderOn");
            sheet.SetBorderOn(borderOn);
            bool titleBlockOn = false;
            Serializer.Import_Boolean(ref titleBlockOn, "TitleBlockOn");
            sheet.SetTitleBlockOn(titleBlockOn);

            uint sheetLineColor = 0;
            Serializer.Import_Color(ref sheetLineColor, "Color");
            sheet.SetColor(sheetLineColor);
            uint sheetAreaColor = 0;
            Serializer.Import_Color(ref sheetAreaColor, "AreaColor");
            sheet.SetAreaColor(sheetAreaColor);

            bool snapGridOn = true;
            Serializer.Import_Boolean(ref snapGridOn, "SnapGridOn");
            sheet.SetSnapGridOn(snapGridOn);
            int snapGridSize = 10;
            Serializer.Import_Coord(ref snapGridSize, "SnapGridSize");
            sheet.SetSnapGridSize(snapGridSize);

            bool visibleGridOn = true;
            Serializer.Import_Boolean(ref visibleGridOn, "VisibleGridOn");
            sheet.SetVisibleGridOn(visibleGridOn);
            int visibleGridSize = 10;
            Serializer.Import_Coord(ref visibleGridSize, "VisibleGridSize");
            sheet.SetVisibleGridSize(visibleGridSize);

            int customX = 0;
            Serializer.Import_Coord(ref customX, "CustomX");
            sheet.SetCustomX(customX);

            int customY = 0;
            Serializer.Import_Coord(ref customY, "CustomY");
            sheet.SetCustomY(customY);
            bool useCustomSheet = true;
            Serializer.Import_Boolean(ref useCustomSheet, "UseCustomSheet");
            sheet.SetUseCustomSheet(useCustomSheet);
            // Example: if the first SheetStyle byte was 3 and the later one was 1, the sheet ends
            // with style 3. If the first was 0, the later value stays.
            if (sheetStyle != 0) // 0 is 'Not assigned'
            {
                sheet.SetSheetStyle((TSheetStyle)sheetStyle);
            }

            // Reads the sheet's graphical objects into the sheet until a token containing
            // "EndSheet" appears.
            ImportGroup("EndSheet", sheet);
        }

        /// <summary>
        /// Always consumes one header line. Only when the "Sheet" token from V1 contains "Version
        /// 2.0" does it go on to read per-component part data, the second library section,
        /// reference-zone and template settings, and per-junction data. Otherwise the method
        /// returns and these blocks are not read.
        /// </summary>
        private void ImportComponentsV2(RT_SchDataModel.ISchDataObjectList cache, string version)
        {
            string headerVer = string.Empty;
            Serializer.Import_FullLine(out headerVer, "Version 2.0 Sheet");

            const string versionKeyword = "Version 2.0";

            // The check is on the V1 version token, not on headerVer, which is only read to move
            // past the line.
            if (string.IsNullOrEmpty(version) || !version.Contains(versionKeyword))
            {
                return;
            }

            // 6. A list of most Component parameters
            SchDataIterator iterator = new SchDataIterator(sheet);

            //TLookupDepth = (eTopLevel,   eSecondLevel, eAllLevels)
            iterator.SetDepth(TLookupDepth.eTopLevel);
            // Top-level spatial objects only. The same iterator is walked twice below: the first
            // pass handles components and the second handles junctions, so each pass relies on the
            // same object order.
            iterator.AddObjectIdFilter(SchDataConsts.SpatialObjectSet);

            foreach (ISchDataObject obj in iterator)
            {
                ISchDataComponent cmp = obj as ISchDataComponent;
                this.ImportPartDataV15(cmp);
            }

            // Must follow the part-data pass, because the file puts the second library section
            // after the per-component blocks.
            ImportComponentCacheV15(cache);

            bool referenceZonesOn = false;
            Serializer.Import_Boolean(ref referenceZonesOn, "ReferenceZonesOn");
            sheet.SetReferenceZonesOn(referenceZonesOn);

            // Defaults 6, 4 and 20 are the starting values passed in by reference before each
            // read.
            int customXZones = 6;
            Serializer.Import_ShortInt(ref customXZones, "CustomXZones");
            sheet.SetCustomXZones(customXZones);
            int customYZones = 4;
            Serializer.Import_ShortInt(ref customYZones, "CustomYZones");
            sheet.SetCustomYZones(customYZones);

            int customMarginWidth = 20;
            Serializer.Import_Coord(ref customMarginWidth, "CustomMarginWidth");
            sheet.SetCustomMarginWidth(customMarginWidth);

            bool showTemplateGraphics = false;
            Serializer.Import_Boolean(ref showTemplateGraphics, "ShowTemplateGraphics");
            sheet.SetShowTemplateGraphics(showTemplateGraphics);

            string fileName = string.Empty;
            // Read with Import_StringWithSpaces, so a template path that contains spaces is kept
            // whole.
            Serializer.Import_StringWithSpaces(ref fileName, "TemplateFileName");
            sheet.SetTemplateFileName(fileName);

            string unknown = string.Empty;
            // Separator token; its value is dropped.
            Serializer.Import_String(ref unknown, "BlankLine");

            // 7. Loads additional attachments to the Junction
            foreach (ISchDataObject obj in iterator)
            {
                ISchDataJunction junc = obj as ISchDataJunction;
                this.ImportJunctionDataV15(junc);
            }
        }

        /// <summary>
        /// Reads the end of the Version 2.0 section and an optional Version 3.0 block of extra
        /// sheet objects.
        /// </summary>
        private void ImportComponentsV3()
        {
            // If the first token read is empty or does not contain "EndSheet", one more token is
            // read, so a single stray token before the end marker is skipped.
            string eof = string.Empty;
            Serializer.Import_String(ref eof, "EndSheet");
            if (string.IsNullOrEmpty(eof) || !eof.Contains("EndSheet"))
            {
                Serializer.Import_String(ref eof, "EndSheet");
            }

            // 8. Some objects of model
            string version = string.Empty;
            Serializer.Import_String(ref version, "Version 3.0 Sheet");

            const string versionKeyword = "Version 3.0";

            // Objects are read only when an end token was found and the next token contains
            // "Version 3.0". They are added to the sheet until the next "EndSheet".
            if (!string.IsNullOrEmpty(eof) && version.Contains(versionKeyword))
            {
                ImportGroup("EndSheet", sheet);
            }
        }

        // ------------------------------------------------------------------
        // Supply Methods: General Information
        // ------------------------------------------------------------------
        private void ImportFontTable()
        {
            // Fills the font-ID translator: entry i (1 to TableSize) is mapped to the font
            // manager's own ID for that combination of size, rotation, style flags and name. Later
            // font numbers in the file, such as the system font, go through this table.
            SchDataFontManager fontManager = SchDataFontManager.Instance;
            // Font OverrideArray[FontID] START VALUE is -1 (means not assigned)
            fontManager.ResetFontIdTranslator();

            string name = string.Empty;
            // Only moves past the table header.
            Serializer.Import_String(ref name, "FontTable"); // 'FontTable'

            int count = 0;
            Serializer.Import_ShortInt(ref count, "TableSize");
            for (int i = 1; i <= count; ++i)
            {
                int size = 0;
                Serializer.Import_ShortInt(ref size, "Size");
                int rotation = 0;
                Serializer.Import_ShortInt(ref rotation, "Rotation");
                bool underline = false;
                Serializer.Import_Boolean(ref underline, "Underline");
                bool italic = false;
                Serializer.Import_Boolean(ref italic, "Italic");
                bool bold = false;
                Serializer.Import_Boolean(ref bold, "Bold");
                bool strikeOut = false;
                Serializer.Import_Boolean(ref strikeOut, "StrikeOut");
                string fontName;
                // The font name is read as a full line and trimmed, so names with spaces are kept;
                // a null result becomes an empty name.
                Serializer.Import_FullLine(out fontName, "FontName"); // V6.0 FontName
                fontName = (fontName ?? string.Empty).Trim();

                fontManager.SetFontIDInTranslator(i, fontManager.GetFontID(size, rotation, underline,
                    italic, bold, strikeOut, fontName));
            }
            string eof = string.Empty;
            Serializer.Import_String(ref eof, "EndFont"); // 'EndFont'
        }

        // ------------------------------------------------------------------
        // Supply Methods: Components v10
        // ------------------------------------------------------------------
        private RT_SchDataModel.ISchDataObjectList ImportComponentCacheV10()
        {
            // Builds new component objects from the "Library" section in file order; the position
            // of each in the returned list is the index that ImportComponentCacheV15 later uses to
            // find it.
            SchDataObjectList cache = new SchDataObjectList();

            string library = string.Empty;
            Serializer.Import_String(ref library, "Library");

            // A count of zero or less reads no components, and only the "EndLibrary" token is
            // consumed after it.
            int componentCount = 0;
            Serializer.Import_ShortInt(ref componentCount, "ComponentCount");
            for (int i = 0; i < componentCount; ++i)
            {
                RT_SchDataModel.ISchDataComponent component = ImportComponentV10();
                cache.Add(component);
            }

            string eof = string.Empty;
            Serializer.Import_String(ref eof, "EndLibrary");
            return cache;
        }

        /// <summary>
        /// Second library section. When its header line contains "Version 2.0", it reads
        /// ComponentCount blocks and applies block i to cache entry i, so the order must match the
        /// order of ImportComponentCacheV10. Entries that are not components are skipped without
        /// reading a block. "EndLibrary" is read in both cases.
        /// </summary>
        private void ImportComponentCacheV15(RT_SchDataModel.ISchDataObjectList cache)
        {
            string line;
            Serializer.Import_FullLine(out line, "Library Version 2.0"); // V6.0 Library Version 2.0 Don'tEraseThis.Tra

            const string versionKeyword = "Version 2.0";

            if (!string.IsNullOrEmpty(line) && line.Contains(versionKeyword))
            {
                int componentCount = 0;
                Serializer.Import_ShortInt(ref componentCount, "ComponentCount");

                for (int i = 0; i < componentCount; ++i)
                {
                    RT_SchDataModel.ISchDataComponent component = cache.Get(i) as RT_SchDataModel.ISchDataComponent;
                    if (component != null)
                    {
                        this.ImportComponentV15(component);
                        // Update Status
                        UpdateStatus(component.CountAllLevels());
                    }
                }
            }
            string eof = string.Empty;
            Serializer.Import_String(ref eof, "EndLibrary");
        }

        /// <summary>
        /// Builds one library component from its "Component" block: counts, library path and
        /// description, four footprint slots, eight text fields, designator, sheet part file name,
        /// part-type names, and then primitives for every part in three display modes. The handler
        /// then updates it and is asked to add a simulation implementation.
        /// </summary>
        private RT_SchDataModel.ISchDataComponent ImportComponentV10()
        {
            ISchDataComponent component = CreateObject((int)TObjectBinCode.eComponent) as ISchDataComponent;

            string objectId = string.Empty;
            Serializer.Import_String(ref objectId, "Component");

            int partCount = 0;
            Serializer.Import_ShortInt(ref partCount, "PartCount");
            // The stored part count is one more than the file value, while partCount itself drives
            // the part loop below. Example: a file value of 2 gives SetPartCount(3) and two part
            // blocks read, with part IDs 1 and 2.
            component.SetPartCount(partCount + 1);

            int partTypeCount = 0;
            Serializer.Import_ShortInt(ref partTypeCount, "PartTypeCount");

            // Path, description, designator and file name are each read with spaces kept, then
            // trimmed, and null becomes an empty string.
            string libraryPath = string.Empty;
            Serializer.Import_StringWithSpaces(ref libraryPath, "LibraryPath");
            libraryPath = (libraryPath ?? string.Empty).Trim();
            component.SetLibraryPath(libraryPath);
            string description = string.Empty;
            Serializer.Import_StringWithSpaces(ref description, "Description");
            description = (description ?? string.Empty).Trim();
            component.SetComponentDescription(description);

            // Import SymbolReference, PCBReference and TextField
            string simulationType;
            string simulationModel;
            string simulationFile;
            string simulationPins;
            string simulationNetlist;
            string simulationDefaults;

            // Footprints come before text fields in the file. The six simulation strings are
            // collected from the text fields and used only after the primitives have been read.
            ImportImplementationListV10(component);
            ImportParameterListV10(component, out simulationType, out simulationModel, out simulationFile,
                out simulationPins, out simulationNetlist, out simulationDefaults);

            string designator = string.Empty;
            Serializer.Import_StringWithSpaces(ref designator, "Designator");
            designator = (designator ?? string.Empty).Trim();
            component.GetDesignator().SetText(designator);

            string filename = string.Empty;
            Serializer.Import_StringWithSpaces(ref filename, "SheetPartFileName");
            filename = (filename ?? string.Empty).Trim();
            component.SetSheetPartFileName(filename);

            // Aliases
            for (int i = 0; i < partTypeCount; ++i)
            {
                string str = string.Empty;
                Serializer.Import_StringWithSpaces(ref str, "PartTypes");
                str = (str ?? string.Empty).Trim();

                // The comparison ignores case. While the lib reference is still "*", the next
                // part-type name becomes the lib reference; once it has been set, the remaining
                // names go to the alias list.
                if (string.Equals(component.GetLibReference(), "*", StringComparison.OrdinalIgnoreCase))
                {
                    component.SetLibReference(str);
                }
                else
                {
                    component.GetAliasList().Add(str);
                }
            }

            // Part Descriptions
            for (int i = 0; i < partCount; ++i)
            {
                // The part header and the two size values are read only to move past them.
                string dummy = string.Empty;
                Serializer.Import_String(ref dummy, "Part");
                int dummy1 = 0;
                Serializer.Import_ShortInt(ref dummy1, "OrcadXSize");
                int dummy2 = 0;
                Serializer.Import_ShortInt(ref dummy2, "OrcadYSize");
                // Each part has three primitive lists in a fixed file order: Normal, then
                // DeMorgan, then IEEE. Each list ends at its own marker.
                ImportComponentPrimitivesForPartIdAndMode(component, i + 1, (byte)TComponentDisplayMode.eNormal);
                ImportComponentPrimitivesForPartIdAndMode(component, i + 1, (byte)TComponentDisplayMode.eDeMorgan);
                ImportComponentPrimitivesForPartIdAndMode(component, i + 1, (byte)TComponentDisplayMode.eIEEE);
            }

            // Update Object
            UpdateObjectAfterImport(component);

            // Add assosiated object
            AddComponentSimulationImplementation(component, simulationType, simulationModel, simulationFile, simulationPins,
                simulationNetlist, simulationDefaults);

            // Read only after the simulation event, so the "EndComponent" token is consumed last.
            string eof = string.Empty;
            Serializer.Import_String(ref eof, "EndComponent");

            return component;
        }

        /// <summary>
        /// Four footprint slots are always read. Each non-empty name becomes a "PCBLIB"
        /// implementation whose model name and description are that name, with one datafile link of
        /// kind "PCBLib", the same entity name and an empty location. Empty slots add nothing.
        /// </summary>
        private void ImportImplementationListV10(RT_SchDataModel.ISchDataComponent component)
        {
            const int datafileLinkCount = 4;

            for (int i = 0; i < datafileLinkCount; ++i)
            {
                string dataFileName = string.Empty;
                Serializer.Import_String(ref dataFileName, "Footprint"); // V4XX Length
                if (!string.IsNullOrEmpty(dataFileName))
                {
                    const string index = "PCBLIB";
                    ISch_ModelDatafileLink dataFileLink =
                        AddImplementation(dataFileName, index, dataFileName, component)
                        .GetDatafileLinkList().AddNew();

                    dataFileLink.SetState_EntityName(dataFileName);
                    dataFileLink.SetState_Location(string.Empty);
                    dataFileLink.SetState_FileKind("PCBLib");
                }
            }
        }

        /// <summary>
        /// Reads exactly eight text fields. Blank fields and "*" are ignored. Prefix matching uses
        /// an upper-cased copy, but values are cut from the original text, so their case is kept:
        /// "Model=BC547" gives simulationModel "BC547". Out values stay empty when no field sets
        /// them.
        /// </summary>
        private void ImportParameterListV10(RT_SchDataModel.ISchDataComponent component, out string simulationType,
            out string simulationModel, out string simulationFile, out string simulationPins, out string simulationNetlist,
            out string simulationDefaults)
        {
            simulationType = string.Empty;
            simulationModel = string.Empty;
            simulationFile = string.Empty;
            simulationPins = string.Empty;
            simulationNetlist = string.Empty;
            simulationDefaults = string.Empty;

            for (int i = 0; i < 8; ++i)
            {
                string text = string.Empty;
                Serializer.Import_StringWithSpaces(ref text, "TextField"); // v4XX length
                // Trimmed before checking, so a field holding only spaces counts as blank.
                text = (string.IsNullOrEmpty(text)) ? string.Empty : text.Trim();

                if (!string.IsNullOrEmpty(text) && !(string.Equals(text, "*")))
                {
                    string checkStr = text.ToUpper();

                    // Matched anywhere in the text, not only at the start. The VHDL implementation
                    // is named after the component's current lib reference.
                    if (checkStr.Contains("VHDL_USE"))
                    {
                        string libReference = component.GetLibReference();
                        const string index = "VHDL";
                        AddImplementation(libReference, index, libReference, component);
                    }
                    else if (checkStr.StartsWith("TYPE="))
                    {
                        // Simulation Implementation
                        simulationType = text.Substring(5, text.Length - 5);
                    }
                    else if (checkStr.StartsWith("MODEL="))
                    {
                        // Simulation Implementation
                        simulationModel = text.Substring(6, text.Length - 6);
                    }
                    else if (checkStr.StartsWith("FILE="))
                    {
                        // Simulation Implementation
                        simulationFile = text.Substring(5, text.Length - 5);
                    }
                    else if (checkStr.StartsWith("PINS="))
                    {
                        // Simulation Implementation
                        simulationPins = text.Substring(5, text.Length - 5);
                    }
                    else if (checkStr.StartsWith("NETLIST="))
                    {
                        // Simulation Implementation
                        simulationNetlist = text.Substring(8, text.Length - 8);
                    }
                    else if (checkStr.StartsWith("DEFAULTS="))
                    {
                        // Each prefix length is cut off, so "DEFAULTS=" removes 9 characters. If a
                        // prefix appears in more than one field, the last one read wins.
                        simulationDefaults = text.Substring(9, text.Length - 9);
                    }
                    else
                    {
                        // Parameters
                        AddParameter(TParameterType.eTypeString, "Text Field" + (i + 1).ToString(), text,
                            component, true);
                    }
                }
            }
        }

        /// <summary>
        /// Creates an implementation through CreateObject, sets its name, type and description,
        /// adds it to the component, and rebuilds the component's current implementation list after
        /// each addition.
        /// </summary>
        private ISchDataImplementation AddImplementation(string modelName, string modelType, string description,
            ISchDataComponent component)
        {
            ISchDataImplementation implementation = CreateObject((int)TObjectBinCode.eImplementation) as ISchDataImplementation;

            implementation.SetModelName(modelName);
            implementation.SetModelType(modelType);
            implementation.SetDescription(description);
            component.AddEx(implementation);
            component.RebuildCurrentImplementationList();
            return implementation;
        }

        // ------------------------------------------------------------------
        // Supply Methods: Components v152
        // ------------------------------------------------------------------
        private void ImportComponentV15(ISchDataComponent component)
        {
            // Reads one component's Version 2.0 block. The header and "LibRef" tokens are consumed
            // but not used. It then reads 16 part-field lines and finishes the netlist parameter
            // of the simulation implementation.
            string componentInstructionName = string.Empty;
            Serializer.Import_String(ref componentInstructionName, "Component"); // V6.0 Component (begin component v153)

            string libRefUnique = string.Empty;
            Serializer.Import_String(ref libRefUnique, "LibRef");

            // The lookup happens once, before the loop, so every field is offered to the same
            // simulation implementation.
            ISchDataImplementation simulationImplementation = SchDataImporterExporterUtils.FindSimulationImplementation(component);

            // Parameters
            for (int i = 0; i < 16; ++i)
            {
                string parameterText;
                // Labels run from "PartFieldName1" to "PartFieldName16". The whole line is taken
                // as the field name, and null becomes empty.
                Serializer.Import_FullLine(out parameterText, "PartFieldName" + (i + 1).ToString());
                parameterText = parameterText ?? string.Empty;

                // A field claimed by the simulation helper is not added as an ordinary parameter.
                // The rest become hidden parameters named by the trimmed line, with text "*" and
                // general field 101 for i = 0 up to 116 for i = 15.
                if (!SchDataImporterExporterUtils.AddSimulationParameter(component, simulationImplementation,
                    i + 1, parameterText, AddParameterFactory))
                {
                    AddParameter(TParameterType.eTypeString, parameterText.Trim(), "*", component, true)
                        .SetGeneralField(100 + i + 1);
                }
            }

            // Called once after all 16 fields, so it sees every simulation parameter that the loop
            // added.
            SchDataImporterExporterUtils.FinishTranslationOfNetlistParameter(simulationImplementation);

            string eof = string.Empty;
            Serializer.Import_String(ref eof, "EndComponent");
        }

        /// <summary>
        /// Reads graphical objects for one part and display mode until the mode's end marker, and
        /// tags each with partId and mode before adding it to the component.
        /// </summary>
        private void ImportComponentPrimitivesForPartIdAndMode(ISchDataComponent component, int partId, byte mode)
        {
            // Adds display modes until index mode exists. Example: with one mode present and mode
            // 2, two are added and the count becomes 3.
            while (mode > component.GetDisplayModeCount() - 1)
            {
                component.AddDisplayMode();
            }

            // Any mode other than Normal, DeMorgan or IEEE throws here, before any token is read.
            string eof = GetEndInstructionByMode(mode);

            string objectId = string.Empty;
            while (true)
            {
                Serializer.Import_String(ref objectId, "ObjectId"); // Each object started by "ObjectId: <ObjectName>
                objectId = objectId ?? string.Empty;

                // Substring match, so any token that contains the marker ends the loop.
                if (objectId.Contains(eof))
                {
                    break;
                }

                // Unknown tokens map to eNone. When creation gives no graphical object, nothing is
                // added and the loop reads the next token.
                RT_SchDataModel.ISchDataGraphicalObject obj = CreateObjectForImport(objectId);
                if (obj != null)
                {
                    // The object's body is read before the owner part and mode are set, so these
                    // two values override anything stored in the body.
                    FileFormat.ImportFromFile(Serializer, obj);
                    obj.SetOwnerPartId(partId);
                    obj.SetOwnerPartDisplayMode(mode);

                    component.AddEx(obj);
                }
            }
        }

        /// <summary>
        /// Maps a display mode to the token that ends its primitive list.
        /// </summary>
        private string GetEndInstructionByMode(byte mode)
        {
            switch (mode)
            {
                case (byte)TComponentDisplayMode.eNormal: return "EndNormalPart";
                case (byte)TComponentDisplayMode.eDeMorgan: return "EndDeMorganPart";
                case (byte)TComponentDisplayMode.eIEEE: return "EndIEEEPart";
            }
            throw new ApplicationException("Undefined component display mode");
        }

        // ------------------------------------------------------------------
        // Supply Methods: Name and Address
        // ------------------------------------------------------------------
        private void ImportNameAddressParameters()
        {
            // Reads the name and address block in fixed order: a header line, eight string values,
            // two short integers, and an end token. Each value is written into the sheet's system
            // parameter of that kind.
            string str;
            Serializer.Import_FullLine(out str, "Organization"); // V6.0 Organization (And RawString)

            ImportStringSystemParameter(TSystemParameterKind.eNameAddOrgName, "OrganizationName");
            ImportStringSystemParameter(TSystemParameterKind.eNameAddAddress1, "Address1");
            ImportStringSystemParameter(TSystemParameterKind.eNameAddAddress2, "Address2");
            ImportStringSystemParameter(TSystemParameterKind.eNameAddAddress3, "Address3");
            ImportStringSystemParameter(TSystemParameterKind.eNameAddAddress4, "Address4");
            ImportStringSystemParameter(TSystemParameterKind.eNameAddTitle, "Title");
            ImportStringSystemParameter(TSystemParameterKind.eNameAddDocNum, "DocNum");
            ImportStringSystemParameter(TSystemParameterKind.eNameAddRevision, "Revision");

            ImportIntSystemParameter(TSystemParameterKind.eNameAddSheetNum, "SheetNum");
            ImportIntSystemParameter(TSystemParameterKind.eNameAddSheetCount, "SheetCount");

            string eof = string.Empty;
            Serializer.Import_DynamicString(ref eof, "End");
        }

        /// <summary>
        /// Reads the value as a full line, so spaces inside it are kept.
        /// </summary>
        private void ImportStringSystemParameter(TSystemParameterKind kind, string name)
        {
            string value;
            Serializer.Import_FullLine(out value, name);
            CreateOrSetSystemParameter(kind, value);
        }

        /// <summary>
        /// Reads a short integer and stores it as decimal text, so 3 becomes "3".
        /// </summary>
        private void ImportIntSystemParameter(TSystemParameterKind kind, string name)
        {
            int value = 0;
            Serializer.Import_ShortInt(ref value, name);
            CreateOrSetSystemParameter(kind, value.ToString());
        }

        /// <summary>
        /// The parameter name comes from the system parameter name table for this kind. An existing
        /// sheet parameter with that name only gets its text updated, and a new one is created and
        /// added only when none exists, so importing again does not add duplicates.
        /// </summary>
        private void CreateOrSetSystemParameter(TSystemParameterKind kind, string value)
        {
            string parameterName = RT_Workspace.Consts.cSystemParameterNames[kind];
            ISchDataParameter paramter = sheet.GetParameterByName(parameterName);
            if (paramter != null)
            {
                paramter.SetText(value);
            }
            else
            { // Create

                paramter = CreateObject((int)TObjectBinCode.eParameter) as ISchDataParameter;
                paramter.SetName(parameterName);
                paramter.SetText(value);
                sheet.AddEx(paramter);
            }
        }

        /// <summary>
        /// Turns an ObjectId token into an object through the same creation path as everything
        /// else, and returns null when the result is not a graphical object.
        /// </summary>
        private RT_SchDataModel.ISchDataGraphicalObject CreateObjectForImport(string objectId)
        {
            int binCode = GetBinaryCodeByObjectId(objectId);
            return CreateObject(binCode) as RT_SchDataModel.ISchDataGraphicalObject;
        }

        /// <summary>
        /// Exact, case-sensitive match on the whole token; any other token, including one with
        /// extra characters, gives eNone.
        /// </summary>
        private int GetBinaryCodeByObjectId(string objectId)
        {
            switch (objectId)
            {
                case "TaskHolder": return (int)TObjectBinCode.eTaskHolder;
                case "Template": return (int)TObjectBinCode.eTemplate;
                case "Rectangle": return (int)TObjectBinCode.eRectangle;
                case "Line": return (int)TObjectBinCode.eLine;
                case "BusEntry": return (int)TObjectBinCode.eBusEntry;
                case "Arc": return (int)TObjectBinCode.eArc;
                case "EllipticalArc": return (int)TObjectBinCode.eEllipticalArc;
                case "RoundRectangle": return (int)TObjectBinCode.eRoundRectangle;
                case "Image": return (int)TObjectBinCode.eImage;
                case "Pie": return (int)TObjectBinCode.ePie;
                case "TextFrame": return (int)TObjectBinCode.eTextFrame;
                case "Ellipse": return (int)TObjectBinCode.eEllipse;
                case "Junction": return (int)TObjectBinCode.eJunction;
                case "Polygon": return (int)TObjectBinCode.ePolygon;
                case "Polyline": return (int)TObjectBinCode.ePolyline;
                case "Wire": return (int)TObjectBinCode.eWire;
                case "Bus": return (int)TObjectBinCode.eBus;
                case "Bezier": return (int)TObjectBinCode.eBezier;
                case "Label": return (int)TObjectBinCode.eLabel;
                case "NetLabel": return (int)TObjectBinCode.eNetLabel;
                case "Symbol": return (int)TObjectBinCode.eSymbol;
                case "NoERC": return (int)TObjectBinCode.eNoErc;
                case "ErrorMarker": return (int)TObjectBinCode.eErrorMarker;
                case "Pin": return (int)TObjectBinCode.ePin;
                case "LayoutDirective": return (int)TObjectBinCode.eLayoutDirective;
                case "SimStimulus": return (int)TObjectBinCode.eSimStimulus;
                case "SimVector": return (int)TObjectBinCode.eSimVector;
                case "SimProbe": return (int)TObjectBinCode.eSimProbe;
                case "Port": return (int)TObjectBinCode.ePort;
                case "PowerObject": return (int)TObjectBinCode.ePowerObject;
                case "SheetNet": return (int)TObjectBinCode.eSheetNet;
                case "SheetSymbol": return (int)TObjectBinCode.eSheetSymbol;
                case "Part": return (int)TObjectBinCode.ePart;
                default: return (int)TObjectBinCode.eNone;
            }
        }

        // ------------------------------------------------------------------
        // Supply Methods: Group (Sheet and etc.)
        // ------------------------------------------------------------------
        private bool IsGroupObject(string objectId)
        {
            // Case-insensitive check for tokens whose objects contain nested objects; ImportGroup
            // reads children for these.
            return (String.Equals(objectId, "Template", StringComparison.OrdinalIgnoreCase)
                || String.Equals(objectId, "Sheet", StringComparison.OrdinalIgnoreCase)
                || String.Equals(objectId, "SheetSymbol", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Reads objects into container until a token contains endInstruction. A "Template" or
        /// "SheetSymbol" object is added, then its own children are read recursively into it until
        /// "End" plus its token, for example "EndSheetSymbol", after which the outer loop
        /// continues.
        /// </summary>
        private void ImportGroup(string endInstruction, RT_SchDataModel.ISchDataContainer container)
        {
            string str = string.Empty;
            while (true)
            {
                Serializer.Import_String(ref str, "ObjectId"); // Each object started by "ObjectId: <ObjectName>
                str = str ?? string.Empty;

                if (str.Contains(endInstruction))
                {
                    break;
                }
                RT_SchDataModel.ISchDataGraphicalObject obj = CreateObjectForImport(str);
                if (obj != null)
                {
                    FileFormat.ImportFromFile(Serializer, obj);
                    container.AddEx(obj);
                    if (IsGroupObject(str))
                    {
                        // The nested end marker is built from the token as read, so its case
                        // follows the file.
                        ImportGroup(("End" + str), obj);
                    }
                }
            }
        }

        /// <summary>
        /// The event handler gets the first chance to supply the object, with the sheet's unit
        /// system. If it does not handle the event, the built-in factory creates it by binary code.
        /// The result can be null for codes neither one knows.
        /// </summary>
        private ISchDataObject CreateObject(int binCode)
        {
            if (EventHandler != null)
            { // Get object from Edp or WS.
                SchDataDataObjectCreatingEvent args = new SchDataDataObjectCreatingEvent(binCode, SchDataUtils.GetUnitSystem(sheet), null);
                if (EventHandler.HandleEvent((int)ESchDataEventType.eDataObjectCreatingEvent, args))
                {
                    return args.GetDataObject();
                }
            }

            return FileFormatUtils.CreateObjectByBinaryCode(binCode, SchDataUtils.GetUnitSystem(sheet));
        }

        /// <summary>
        /// Lets the handler adjust an imported object, passing the sheet's unit system and minor
        /// version. Without a handler it does nothing.
        /// </summary>
        private void UpdateObjectAfterImport(RT_SchDataModel.ISchDataObject obj)
        {
            if (EventHandler == null)
            {
                return;
            }

            SchDataDataObjectImportExportEvent args = new SchDataDataObjectImportExportEvent(obj, SchDataUtils.GetUnitSystem(sheet), sheet.GetMinorVersion());
            EventHandler.HandleEvent((int)ESchDataEventType.eDataObjectImportEvent, args);
        }

        /// <summary>
        /// Hands the whole library cache and the sheet to the handler in one event. Without a
        /// handler the cache is not passed on anywhere.
        /// </summary>
        private void UpdateComponentList(RT_SchDataModel.ISchDataObjectList componentList)
        {
            if (EventHandler == null)
            {
                return;
            }
            SchDataUpdateComponentListEvent args = new SchDataUpdateComponentListEvent(componentList, sheet);
            EventHandler.HandleEvent((int)ESchDataEventType.eSchDataUpdateComponentListEvent, args);
        }

        // ------------------------------------------------------------------
        // Parameters & Simulation Supply Methods
        // ------------------------------------------------------------------
        private RT_SchDataModel.ISchDataParameter AddParameter(TParameterType type, string name, string value, RT_SchDataModel.ISchDataContainer container, bool alignRequired)
        {
            // Every parameter made here is hidden and added to its container before alignment, so
            // the align event sees it already in place.
            ISchDataParameter newParameter = CreateObject((int)TObjectBinCode.eParameter) as ISchDataParameter;

            newParameter.SetParamType(type);
            newParameter.SetName(name);
            newParameter.SetText(value);
            newParameter.SetIsHidden(true);

            container.AddEx(newParameter);

            if (alignRequired)
            {
                AlignObject(newParameter, container);
            }
            return newParameter;
        }

        /// <summary>
        /// Asks the handler to place obj relative to its owner. Without a handler the parameter
        /// keeps the position it was created with.
        /// </summary>
        private void AlignObject(RT_SchDataModel.ISchDataObject obj, RT_SchDataModel.ISchDataObject objOwner)
        {
            if (EventHandler != null)
            {
                SchDataDataObjectAlignEvent evt = new SchDataDataObjectAlignEvent(obj, objOwner);
                EventHandler.HandleEvent((int)ESchDataEventType.eDataObjectAlignEvent, evt);
            }
        }

        /// <summary>
        /// Passes all six simulation strings to the handler, including empty ones. Without a
        /// handler no simulation implementation is added.
        /// </summary>
        private void AddComponentSimulationImplementation(
          ISchDataComponent component, string simulationType, string simulationModel, string simulationFile,
          string simulationPins, string simulationNetlist, string simulationDefaults)
        {
            if (EventHandler != null)
            {
                SchDataAddComponentSimImplementationEvent args = new SchDataAddComponentSimImplementationEvent(
                    component, simulationType, simulationModel, simulationFile, simulationPins, simulationNetlist,
                    simulationDefaults);
                EventHandler.HandleEvent((int)ESchDataEventType.eSchDataAddComponentSimImplementationEvent, args);
            }
        }

        /// <summary>
        /// Same signature as AddParameter, so the shared simulation helper can create parameters
        /// through this importer's creation and alignment path.
        /// </summary>
        private RT_SchDataModel.ISchDataParameter AddParameterFactory(TParameterType type, string name, string value, RT_SchDataModel.ISchDataContainer container, bool alignRequired)
        {
            return AddParameter(type, name, value, container, alignRequired);
        }

        /// <summary>
        /// Uses only the file name part of FileName; for example "designs/amp.sch" gives "Loading
        /// amp.sch (Version 4.0)".
        /// </summary>
        private string GetStatusString()
        {
            string shortFileName = Path.GetFileName(FileName);
            return String.Format("Loading {0} (Version 4.0)", shortFileName);
        }
    }
}
