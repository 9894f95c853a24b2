/*
 * Writes a schematic component library to the serializer in a version 4 layout. Run raises a
 * before-export event, writes the data, and raises an after-export event even if writing fails.
 * WriteLibraryData writes a header block first: weight, name and address fields, the font table,
 * the component count and one header entry per component. It then writes the library sheet
 * settings and every component body. Finally it seeks back to the start and writes the header
 * block again, so each header entry carries the file position recorded while that body was
 * written. Component and library state changed during the export is put back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Rt_Schematic;

using System.Runtime.CompilerServices;
using Melnotro.Sch.DataModel.FontManager;
using Melnotro.Sch.DataModel.Objects;
using iterator = Melnotro.Sch.DataModel.Iterator;
using Melnotro.Sch.DataModel.Events;

namespace Melnotro.Sch.DataModel.ImportExport
{
    public class SchDataExporterLibraryV4 : SchDataImporterExporterBase
    {
      private const int DefaultOrcadXSize = 10;
      private const int DefaultOrcadYSize = 10;

        /// <summary>
        /// Uses an `as` cast, so this is null whenever Document is not an ISchDataLibrary; every
        /// method below dereferences it without a check.
        /// </summary>
        private RT_SchDataModel.ISchDataLibrary Library => Document as RT_SchDataModel.ISchDataLibrary;

        public SchDataExporterLibraryV4(RT_SchDataModel.ISchDataDocument library, string fileName, RT_SchDataModel.ISchDataSerializer serializer,
            RT_SchDataModel.IDataModelEventHandler eventHandler) : base(library, fileName, serializer, eventHandler)
        {
        }

        /// <summary>
        /// Runs base.Run first, then brackets the write between the before and after events. The
        /// after event is raised from finally, so it fires even when WriteLibraryData throws.
        /// </summary>
        public override void Run()
        {
            base.Run();
            UpdateObjectBeforeExport(Library);
            try
            {
                WriteLibraryData();
            }
            finally
            {
                UpdateObjectAfterExport(Library);
            }
        }

        protected override RT_SchDataModel.TFileFormatVersion GetVersion() => RT_SchDataModel.TFileFormatVersion.Version4;

        /// <summary>
        /// Writes the alias count plus one, then the library reference, then each alias. For
        /// example, two aliases give AliasCount 3, LibReference, Alias1 and Alias2, so the count
        /// includes the reference itself.
        /// </summary>
        protected void ExportComponentHeaderV10(RT_SchDataModel.ISchDataComponent component)
        {
            if (component == null)
                return;
            var aliasList = component.GetAliasList();
            var aliasCount = aliasList.GetCount();
            Serializer.Export_ShortInt(aliasCount + 1, "AliasCount");
            Serializer.Export_DynamicString(component.GetLibReference(), "LibReference");
            for (var i = 0; i < aliasCount; ++i)
                Serializer.Export_DynamicString(aliasList.GetValue(i), "Alias" + (i + 1));
        }

        /// <summary>
        /// Saves the current part, display mode and hidden-pin setting first, because
        /// ExportPartListV10 switches parts, display modes and hidden pins while iterating. The
        /// finally block restores all three even if a write throws.
        /// </summary>
        protected void ExportComponentBodyV10(RT_SchDataModel.ISchDataComponent component)
        {
            if (component == null) return;
            var currentPartNo = component.GetCurrentPartID();
            var currentDisplayMode = component.GetDisplayMode();
            var currentShowHiddenPins = component.GetShowHiddenPins();

            try
            {
                Serializer.Export_DynamicString(component.GetLibraryPath(), "LibraryPath");

                Serializer.Export_String(component.GetComponentDescription(), "ComponentDescription");

                ExportImplementationListV10(component);

                ExportParameterListV10(component);

                Serializer.Export_String(component.GetDesignator().GetText(), "Designator");

                Serializer.Export_String(component.GetSheetPartFileName(), "SheetPartFileName");

                ExportPartListV10(component);
            }
            finally
            {
                component.SetCurrentPartID(currentPartNo);
                component.SetDisplayMode(currentDisplayMode);
                component.SetShowHiddenPins(currentShowHiddenPins);
            }
        }

        /// <summary>
        /// Writes 16 part field names: slots 1 to 8 come from GetPartFieldParametersV10 and slots 9
        /// to 16 from GetPartFieldParametersV15. Unused slots get the literal "Part Field n". For
        /// example, three V10 parameters and two V15 parameters give names for PartFieldName1-3 and
        /// 9-10. The remaining slots are written as "Part Field 4" to "Part Field 8" and "Part
        /// Field 11" to "Part Field 16".
        /// </summary>
        protected void ExportComponentV15(RT_SchDataModel.ISchDataComponent component)
        {
            if (component == null) return;
            Serializer.Export_String("V 1.5", "Version");

            Serializer.Export_String(component.GetLibReference(), "LibReference");

            var parameterList = new List<RT_SchDataModel.ISchDataParameter>();
            GetPartFieldParametersV10(component, parameterList);

            // Caps at 8 even though the V10 list never holds more than 8, so the slot count stays
            // fixed.
            var fieldCount = Math.Min(parameterList.Count, 8);
            for (var i = 0; i < fieldCount; i++)
            {
                var param = parameterList[i];
                Serializer.Export_String(param.GetName(), "PartFieldName" + (i + 1));
            }

            for (var i = fieldCount; i < 8; i++)
            {
                var partFieldString = (i + 1).ToString();
                var fieldString = "Part Field " + partFieldString;
                Serializer.Export_String(fieldString, "PartFieldName" + partFieldString);
            }

            // Reuses parameterList; GetPartFieldParametersV15 clears it before refilling.
            GetPartFieldParametersV15(component, parameterList);
            fieldCount = Math.Min(parameterList.Count, 8);
            for (var i = 0; i < fieldCount; i++)
            {
                var param = parameterList[i];
                Serializer.Export_String(param.GetName(), "PartFieldName" + (i + 1 + 8));
            }

            // Starts after the filled slots in the 9-16 range, so the total written here is always
            // 16.
            for (var i = 8 + fieldCount; i < 16; i++)
            {
                var partFieldString = (i + 1).ToString();
                var fieldString = "Part Field " + partFieldString;
                Serializer.Export_String(fieldString, "PartFieldName" + partFieldString);
            }
        }

        /// <summary>
        /// Takes the parameters that are neither text fields nor "Comment" and removes those
        /// already chosen for the first eight slots, so a parameter is not named twice. Except also
        /// drops duplicates and keeps first-seen order.
        /// </summary>
        protected void GetPartFieldParametersV15(RT_SchDataModel.ISchDataComponent component, List<RT_SchDataModel.ISchDataParameter> list)
        {
            list.Clear();
            var besixParameters = new List<RT_SchDataModel.ISchDataParameter>();
            GetPartFieldParametersV10(component, besixParameters);
            var noTextFieldAndCommentParameters = new List<RT_SchDataModel.ISchDataParameter>();
            GetNoTextFieldAndCommentParameters(component, noTextFieldAndCommentParameters);
            list.AddRange(noTextFieldAndCommentParameters.Except(besixParameters).ToList());
        }
      
        /// <summary>
        /// Writes the flagged-font count first, then the seven attributes of each font whose save
        /// flag is set. Font ids run from 1 up to and including GetFontCount. The count written
        /// must match the number of fonts that pass GetSaveFlag, so the flags have to be prepared
        /// first, as WriteLibraryData does.
        /// </summary>
        protected void ExportFontTable()
        {
            var fontManager = SchDataFontManager.Instance;
            Serializer.Export_ShortInt(fontManager.FlagedFontIdCount(), "FontIdCount");
            var fontCount = fontManager.GetFontCount();
            for (var fontId = 1; fontId <= fontCount; fontId++)
                if (fontManager.GetSaveFlag(fontId))
                {
                    Serializer.Export_ShortInt(fontManager.GetSize(fontId), "Size");
                    Serializer.Export_ShortInt(fontManager.GetRotation(fontId), "Rotation");
                    Serializer.Export_Boolean(fontManager.GetUnderLine(fontId), "Underline");
                    Serializer.Export_Boolean(fontManager.GetItalic(fontId), "Italic");
                    Serializer.Export_Boolean(fontManager.GetBold(fontId), "Bold");
                    Serializer.Export_Boolean(fontManager.GetStrikeOut(fontId), "StrikeOut");
                    Serializer.Export_String(fontManager.GetFontName(fontId), "FontName");
                }
        }

        /// <summary>
        /// Only Description comes from the library. The address, title, document number and
        /// revision fields are written as literal strings equal to their field labels, and both
        /// sheet numbers are written as 0.
        /// </summary>
        private void ExportNameAddressParameters()
        {
            Serializer.Export_DynamicString(Library.GetDescription(), "Description");
            Serializer.Export_DynamicString("Address1", "Address1");
            Serializer.Export_DynamicString("Address2", "Address2");
            Serializer.Export_DynamicString("Address3", "Address3");
            Serializer.Export_DynamicString("Address4", "Address4");
            Serializer.Export_DynamicString("Title", "Title");
            Serializer.Export_DynamicString("DocNum", "DocNum");
            Serializer.Export_DynamicString("Revision", "Revision");
            Serializer.Export_ShortInt(0, "SheetNum");
            Serializer.Export_ShortInt(0, "SheetCount");
        }

        /// <summary>
        /// Writes exactly four footprint slots, Footprint0 to Footprint3, numbered from zero unlike
        /// the part field names. If there are more than four PCBLIB implementations, only the first
        /// four are written. Missing slots are written as empty strings.
        /// </summary>
        private void ExportImplementationListV10(RT_SchDataModel.ISchDataComponent component)
        {
            var list = new SchDataObjectList();
            component.FillImplementationListByModelType("PCBLIB", list);
            var footprintCount = Math.Min(4, list.Count());
            for (var i = 0; i < footprintCount; i++)
            {
                // Assumes every entry in the PCBLIB list is an ISchDataImplementation; any other
                // entry becomes null here and fails on GetModelName.
                var implementation = list.Get(i) as RT_SchDataModel.ISchDataImplementation;
                Serializer.Export_String(implementation.GetModelName(), "Footprint" + i);
            }

            for (var i = footprintCount; i < 4; i++)
                Serializer.Export_String(string.Empty, "Footprint" + i);
        }

        /// <summary>
        /// Writes exactly eight LibraryField slots, numbered 0 to 7, from the text values of the
        /// "Text Field" parameters, padding with empty strings.
        /// </summary>
        private void ExportParameterListV10(RT_SchDataModel.ISchDataComponent component)
        {
            var parameters = new List<RT_SchDataModel.ISchDataParameter>();
            GetTextFieldParameters(component, parameters);
            var count = Math.Min(8, parameters.Count);
            for (var i = 0; i < count; i++) Serializer.Export_String(parameters[i].GetText(), "LibraryField" + i);

            for (var i = count; i < 8; i++)
                Serializer.Export_String(string.Empty, "LibraryField" + i);
        }

        /// <summary>
        /// Turns hidden pins on so the iterator also returns hidden pins; the caller's finally
        /// restores the setting.
        /// </summary>
        private void ExportPartListV10(RT_SchDataModel.ISchDataComponent component)
        {
            component.SetShowHiddenPins(true);
            var partCount = component.GetPartCount();
            // The count written is one less than GetPartCount, matching the loop below, which
            // starts at part id 1. For example, a part count of 3 writes PartCount 2 and exports
            // parts 1 and 2.
            Serializer.Export_ShortInt(partCount - 1, "PartCount");
            // Drawing filter: every spatial object id except text frames, no-ERC markers and
            // embedded molecules.
            var filter = SchDataConsts.SpatialObjectObjectIdSet
                .Where(obj => obj != TObjectId.eTextFrameObject &&
                              obj != TObjectId.eNoErcObject && obj != TObjectId.eEmbeddedMoleculeObject).ToArray();
            var drawingFilter = new TObjectSet(filter);
            for (var partId = 1; partId < partCount; partId++)
            {
                component.SetCurrentPartID(partId);
                Serializer.Export_ShortInt(DefaultOrcadXSize, "OrcadXSize");
                Serializer.Export_ShortInt(DefaultOrcadYSize, "OrcadYSize");
                // One iterator per part is reused for three passes. Each pass sets a different
                // display mode (0, 1, then 2) before enumerating, and each pass is closed by an
                // End instruction, so a reader can separate the three primitive lists.
                var iterator = new iterator.SchDataIterator(component);
                iterator.AddObjectIdFilter(drawingFilter);
                iterator.AddCurrentPartPrimitivesFilter();
                component.SetDisplayModeWithCheck(0);
                foreach (var obj in iterator)
                    FileFormat.ExportToFile(Serializer, obj);
                Serializer.Export_Instruction(255, "End");
                component.SetDisplayModeWithCheck(1);
                foreach (var obj in iterator)
                    FileFormat.ExportToFile(Serializer, obj);
                Serializer.Export_Instruction(255, "End");
                component.SetDisplayModeWithCheck(2);
                foreach (var obj in iterator)
                    FileFormat.ExportToFile(Serializer, obj);
                Serializer.Export_Instruction(255, "End");
            }
        }

        /// <summary>
        /// Looks only at direct children (depth one) that are parameters, and keeps those whose
        /// name contains "Text Field". The match is ordinal and case-sensitive, and unnamed
        /// parameters are skipped.
        /// </summary>
        private void GetTextFieldParameters(RT_SchDataModel.ISchDataComponent component, List<RT_SchDataModel.ISchDataParameter> list)
        {
            list.Clear();
            var iterator = new iterator.SchDataIterator(component);
            iterator.SetDepth(RT_SchDataModel.TLookupDepth.eDepthEqualsOne);
            iterator.AddObjectIdFilter(SchDataConsts.ParameterObjectSet);
            foreach (var obj in iterator)
                if (obj is RT_SchDataModel.ISchDataParameter parameter)
                {
                    var name = parameter.GetName();
                    if (!string.IsNullOrEmpty(name) && name.Contains("Text Field"))
                        list.Add(parameter);
                }
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, unnamed parameters are always kept. A named
        /// parameter is kept only if it lacks "Text Field" and is not "Comment" in any letter case.
        /// </summary>
        private void GetNoTextFieldAndCommentParameters(RT_SchDataModel.ISchDataComponent component, List<RT_SchDataModel.ISchDataParameter> list)
        {
            list.Clear();
            var iterator = new iterator.SchDataIterator(component);
            iterator.SetDepth(RT_SchDataModel.TLookupDepth.eDepthEqualsOne);
            iterator.AddObjectIdFilter(SchDataConsts.ParameterObjectSet);
            foreach (var obj in iterator)
                if (obj is RT_SchDataModel.ISchDataParameter parameter)
                {
                    var name = parameter.GetName();
                    if (string.IsNullOrEmpty(name) || !name.Contains("Text Field") &&
                        !string.Equals(name, "Comment", StringComparison.OrdinalIgnoreCase))
                        list.Add(parameter);
                }
        }

        /// <summary>
        /// Fills up to eight slots in order. Slot i takes the parameter named "Part Field i" if the
        /// component has one. Otherwise it takes the first unused candidate that is unnamed or
        /// whose name lacks "Part Field ". For example, "Part Field 1", "Value" and "Tolerance"
        /// give slot 1 "Part Field 1", slot 2 "Value" and slot 3 "Tolerance", and a list of three.
        /// </summary>
        private void GetPartFieldParametersV10(RT_SchDataModel.ISchDataComponent component, List<RT_SchDataModel.ISchDataParameter> list)
        {
            list.Clear();

            var noTextFieldAndCommentParameters = new List<RT_SchDataModel.ISchDataParameter>();
            GetNoTextFieldAndCommentParameters(component, noTextFieldAndCommentParameters);
            for (var i = 1; i <= 8; i++)
            {
                var parameterName = string.Format("{0} {1}", "Part Field", i);
                var parameter = component.GetParameterByName(parameterName);
                if (parameter != null)
                    list.Add(parameter);
                else
                {
                    var element = noTextFieldAndCommentParameters.FirstOrDefault(param =>
                        string.IsNullOrEmpty(param.GetName()) ||
                        !param.GetName().Contains("Part Field "));
                    if (element != null)
                    {
                        list.Add(element);
                        // Removing the chosen candidate keeps a fallback parameter from filling
                        // more than one slot.
                        noTextFieldAndCommentParameters.Remove(element);
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing without an event handler. Otherwise it raises event code 10 with the
        /// object, the library's unit system and its minor version, mirroring
        /// UpdateObjectBeforeExport, which uses code 9.
        /// </summary>
        private void UpdateObjectAfterExport(RT_SchDataModel.ISchDataObject obj)
        {
            if (EventHandler == null) return;
            var args = new SchDataDataObjectImportExportEvent(obj, SchDataUtils.GetUnitSystem(Library),
              Library.GetMinorVersion());
            EventHandler.HandleEvent(10, args);
        }

        private void UpdateObjectBeforeExport(RT_SchDataModel.ISchDataObject obj)
        {
            if (EventHandler == null) return;
            var args = new SchDataDataObjectImportExportEvent(obj, SchDataUtils.GetUnitSystem(Library),
              Library.GetMinorVersion());
            EventHandler.HandleEvent(9, args);
        }

        /// <summary>
        /// Sets up progress reporting with the component count, which WriteComponentBodies advances
        /// by one per component. FinalizeStatus runs in finally, even when GetHeader throws for an
        /// unsupported serializer type.
        /// </summary>
        private void WriteLibraryData()
        {
            GetLibraryInfo(out var weight, out var componentCount);
            InitializeStatus(GetStatusString(), componentCount);
            try
            {
                Library.SetDataFormat("Advanced Schematic binary library v4.0 (*.lib)");
                Serializer.Seek(0);
                Serializer.Export_String(GetHeader(), "HEADER");
                Serializer.Export_LongInt(weight, "Weight");
                ExportNameAddressParameters();
                // Clears all save flags, lets the library mark the fonts it uses, then builds the
                // translator table, all before ExportFontTable. Only fonts marked here are
                // written.
                SchDataFontManager.Instance.ResetSaveFlags();
                Library.MarkFontEntryInFontTable();
                SchDataFontManager.Instance.SetupTranslatorTableForExportToFile();
                ExportFontTable();
                Serializer.Export_ShortInt(componentCount, "ComponentCount");
                // The same iterator is enumerated three times: for headers, for bodies and for the
                // rewritten headers. Every pass sees the same filter and depth.
                var iterator = new iterator.SchDataLibraryIterator(Library);
                iterator.SetDepth(RT_SchDataModel.TLookupDepth.eDepthEqualsOne);
                iterator.AddObjectIdFilter(SchDataConsts.ComponentObjectSet);
                // In this first pass, FilePosition comes from whatever each component already
                // holds; the real positions are only known after WriteComponentBodies.
                WriteComponentHeaders(iterator);
                Serializer.Export_Instruction(200, "RECORD");
                Serializer.Export_SheetDocumentBorderStyle(Library.GetDocumentBorderStyle(), "DocumentBorderStyle");
                // The sheet style goes through int before the byte cast, so its numeric value must
                // fit in a byte.
                Serializer.Export_Byte((byte) (int) Library.GetSheetStyle(), "SheetStyle");
                Serializer.Export_SheetOrientation(Library.GetWorkspaceOrientation(), "WorkspaceOrientation");
                Serializer.Export_Boolean(Library.GetBorderOn(), "BorderOn");
                Serializer.Export_Boolean(Library.GetTitleBlockOn(), "TitleBlockOn");
                Serializer.Export_Color(Library.GetColor(), "Color");
                Serializer.Export_Color(Library.GetAreaColor(), "AreaColor");
                Serializer.Export_Boolean(Library.GetSnapGridOn(), "SnapGridOn");
                Serializer.Export_Coord(Library.GetSnapGridSize(), "SnapGridSize");
                Serializer.Export_Boolean(Library.GetVisibleGridOn(), "VisibleGridOn");
                Serializer.Export_Coord(Library.GetVisibleGridSize(), "VisibleGridSize");
                Serializer.Export_Coord(Library.GetCustomX(), "CustomX");
                Serializer.Export_Coord(Library.GetCustomY(), "CustomY");
                Serializer.Export_Boolean(Library.GetUseCustomSheet(), "UseCustomSheet");
                Serializer.Export_Boolean(Library.GetShowHiddenPins(), "ShowHiddenPins");
                var showHiddenPins = Library.GetShowHiddenPins();
                try
                {
                    // Hidden pins are forced on for all bodies and restored afterwards from the
                    // saved value, even if a body write fails.
                    Library.SetShowHiddenPins(true);
                    WriteComponentBodies(iterator);
                    Serializer.Export_Instruction(255, "End");
                }
                finally
                {
                    Library.SetShowHiddenPins(showHiddenPins);
                }

                // Rewrites the header block from offset zero with the same fields in the same
                // order. The only values that differ from the first pass are the FilePosition
                // entries, now set by WriteComponentBodies. ExportFontTable is called again
                // without resetting flags, so it writes the same fonts.
                Serializer.Seek(0);
                Serializer.Export_String(GetHeader(), "HEADER");
                Serializer.Export_LongInt(weight, "Weight");
                ExportNameAddressParameters();
                ExportFontTable();
                Serializer.Export_ShortInt(componentCount, "ComponentCount");
                WriteComponentHeaders(iterator);
            }
            finally
            {
                FinalizeStatus();
            }
        }

        /// <summary>
        /// Weight is the sum of CountAllLevels over each top-level component container;
        /// componentCount is the number of those containers. Both stay 0 for an empty library.
        /// </summary>
        private void GetLibraryInfo(out int weight, out int componentCount)
        {
            weight = 0;
            componentCount = 0;
            var iterator = new iterator.SchDataLibraryIterator(Library);
            iterator.SetDepth(RT_SchDataModel.TLookupDepth.eDepthEqualsOne);
            iterator.AddObjectIdFilter(SchDataConsts.ComponentObjectSet);
            foreach (var obj in iterator)
                if (obj is RT_SchDataModel.ISchDataContainer container)
                {
                    weight += container.CountAllLevels();
                    componentCount++;
                }
        }

        /// <summary>
        /// Each entry is the component's stored file position followed by its alias header.
        /// </summary>
        private void WriteComponentHeaders(iterator.SchDataLibraryIterator iterator)
        {
            foreach (var obj in iterator)
                if (obj is RT_SchDataModel.ISchDataComponent component)
                {
                    Serializer.Export_LongInt(component.GetFilePosition(), "FilePosition");
                    ExportComponentHeaderV10(component);
                }
        }

        /// <summary>
        /// Writes the alias header again before each body. The position is recorded after that
        /// header, so the FilePosition written later points at the body fields, not at the header
        /// copy.
        /// </summary>
        private void WriteComponentBodies(iterator.SchDataLibraryIterator iterator)
        {
            foreach (var obj in iterator)
                if (obj is RT_SchDataModel.ISchDataComponent component)
                {
                    ExportComponentHeaderV10(component);
                    component.SetFilePosition(Serializer.Position());
                    ExportComponentBodyV10(component);
                    ExportComponentV15(component);
                    UpdateStatus(1);
                }
        }

        /// <summary>
        /// Chooses the header text by serializer kind: one string for text output and one for
        /// binary. Any other type throws ApplicationException.
        /// </summary>
        private string GetHeader()
        {
            switch (Serializer.GetSerializerType())
            {
                case RT_SchDataModel.TSerializerType.eSerializerText:
                    return "Cylelor for Windows - Schematic Library Editor Ascii File Version 1.2 - 2.0";
                case RT_SchDataModel.TSerializerType.eSerializerBinary:
                    return "Cylelor for Windows - Schematic Library Editor Binary File Version 1.2 - 2.0";
                default:
                    throw new ApplicationException("Serializer type " + Serializer.GetSerializerType() + " is not supported");
            }
        }

        /// <summary>
        /// Builds a progress message from the file name only, dropping the directory.
        /// </summary>
        private string GetStatusString() => "Saving " + Path.GetFileName(FileName) + " (Version 4.0)";
    }
}
