/*
 * Exports a schematic library to a serializer as a set of named streams. Run first collects the
 * library's objects into a base list and an additional list, and gathers embedded images into a
 * third list. It then writes a file header with per-component summaries and a data stream per
 * component, with alias redirections and a section key table. After that come an image storage
 * stream, per-component pin side streams, and last the per-component additional-object streams.
 * The header pass registers the section keys and the data pass caches each component's pins, and
 * later passes rely on both, so the write order in Run must stay as it is.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using RT_SchDataModel;
using Melnotro.Sch.DataModel.Events;
using Melnotro.Sch.DataModel.Interfaces;
using Melnotro.Sch.DataModel.Iterator;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.ImportExport.Types;
using Melnotro.Sch.DataModel.Preferences;
using Melnotro.Sch.DataModel.FontManager;
using Melnotro.Sch.DataModel.Serialization.Types;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.ImportExport
{
    public class SchDataExporterLibraryV5 : SchDataImporterExporterBase
    {
        /// <summary>
        /// Written as the opening and closing record instruction of every stream section, and as
        /// the RECORD byte ahead of each component.
        /// </summary>
        private const byte NRECORD = 0;
        /// <summary>
        /// Written in place of the record byte when an object's binary code is above 255; the full
        /// code then follows as an extended instruction.
        /// </summary>
        private const byte NRECORDEX = 254;
        /// <summary>
        /// Instruction written before each embedded binary payload, both in the image storage
        /// stream and in the per-component pin streams.
        /// </summary>
        private const byte BINARYZ = 208;
        /// <summary>
        /// Character offset at which a pin description is split: only the text from this position
        /// onward goes into the separate description records.
        /// </summary>
        private const int PA_LONG_DESCRIPTION_OFS = 254;
        /// <summary>
        /// Length argument passed with every key registered in the section key list.
        /// </summary>
        private const int COMPONENTSECTIONKEYLEN = 31;

        /// <summary>
        /// Filled together with additionalWarehouse by the library's AddToListForSave; components
        /// appear here followed by the objects written after them.
        /// </summary>
        private readonly ISchDataObjectList baseWarehouse;
        /// <summary>
        /// One entry per distinct embedded image, collected from the base list before writing.
        /// </summary>
        private readonly List<SchDataEmbeddedObject> extendedWarehouse;
        private readonly ISchDataObjectList additionalWarehouse;

        /// <summary>
        /// Filled during the header pass with aliases and library references. Every later pass
        /// looks up stream names by library reference through GetKey, so the header must be written
        /// first.
        /// </summary>
        private readonly SchDataComponentSectionKeyList componentSectionKeyList;

        // For each Component, we need to separate all pins and export it in a separate Section,
        // this is why we need to cache the pins
        private readonly List<Tuple<string, List<ISchDataPin>>> componentPinsList;

        /// <summary>
        /// Null if the document is not a library; the constructor always passes a library, so the
        /// members below dereference it without checking.
        /// </summary>
        private ISchDataLibrary Library => Document as ISchDataLibrary;

        public SchDataExporterLibraryV5(
            ISchDataLibrary library,
            string fileName,
            ISchDataSerializer serializer,
            IDataModelEventHandler eventHandler)
            : base(library, fileName, serializer, eventHandler)
        {
            baseWarehouse = new SchDataObjectList();
            extendedWarehouse = new List<SchDataEmbeddedObject>();
            additionalWarehouse = new SchDataObjectList();

            componentSectionKeyList = new SchDataComponentSectionKeyList();
            componentPinsList = new List<Tuple<string, List<ISchDataPin>>>();
        }

        /// <summary>
        /// The nested try blocks guarantee cleanup in a fixed order even if writing throws. The
        /// after-export event fires first, then every list and cache is cleared, and last the label
        /// font IDs are restored.
        /// </summary>
        public override void Run()
        {
            base.Run();

            // Puts every label on its unrotated font ID before anything is serialized;
            // FinalizeForSaving undoes this at the end.
            InitializeForSaving();
            try
            {
                try
                {
                    // Lets the event handler adjust the whole library before the lists are built.
                    UpdateObjectBeforeExport(Library);
                    try
                    {
                        // The two fill steps must run before any writing, because the header and
                        // data passes only read these lists.
                        FillBaseAndAdditionalWarehouses();
                        FillExtendedWarehouse();
                        WriteBaseWarehouse();
                        WriteExtendedWarehouse();
                        WriteAdditionalWarehouse();
                    }
                    finally
                    {
                        UpdateObjectAfterExport(Library);
                    }
                }
                finally
                {
                    ClearBaseWarehouse();
                    extendedWarehouse.Clear();
                    additionalWarehouse.Clear();

                    componentSectionKeyList.ClearAll();
                    componentPinsList.Clear();
                }
            }
            finally
            {
                FinalizeForSaving();
            }
        }

        /// <summary>
        /// Reports the public schematic format as the version this exporter produces.
        /// </summary>
        protected override TFileFormatVersion GetVersion()
        {
            return TFileFormatVersion.sffvSchPublic;
        }

        /// <summary>
        /// The header text depends only on the serializer type. Binary, text and JSON serializers
        /// each get their own string, and any other type throws an ApplicationException, which
        /// aborts the export before the header is written.
        /// </summary>
        private string GetHeader()
        {
            switch (Serializer.GetSerializerType())
            {
                case TSerializerType.stBinary:
                    return "Cylelor for Windows - Schematic Library Editor Binary File Version 5.0";
                case TSerializerType.stText:
                    return "Cylelor for Windows - Schematic Library Editor Ascii File Version 5.0";
                case TSerializerType.stJson:
                    return "Melnotro Designer - Schematic Library Editor Json File Version 5.0";
                default:
                    throw new ApplicationException("Serializer type " + Serializer.GetSerializerType() + " is not supported");
            }
        }

        /// <summary>
        /// Iterates deeply over the library's spatial objects. Only labels are touched: each one
        /// recomputes its font ID for the given orientation mode.
        /// </summary>
        private void UpdateAllFontIDs(bool displayAsRotated)
        {
            var iterator = new SchDataIterator(Library);
            iterator.SetDepth(TLookupDepth.eLookupDeep);
            iterator.AddObjectIdFilter(SchDataConsts.SpatialObjectSet);
            foreach (ISchDataObject obj in iterator)
            {
                ISchDataLabel label;
                if ((label = obj as ISchDataLabel) != null)
                {
                    label.UpdateFontIDFromOrientation(displayAsRotated);
                }
            }
        }

        private void InitializeForSaving()
        {
            UpdateAllFontIDs(false);
        }

        /// <summary>
        /// Switches labels back to rotated font IDs only when the display preference asks for
        /// rotated strings; otherwise they keep the unrotated IDs set for saving.
        /// </summary>
        private void FinalizeForSaving()
        {
            if (SchDataPreferences.Instance.GetDisplayStringsAsRotated())
            {
                UpdateAllFontIDs(true);
            }
        }

        private void FillBaseAndAdditionalWarehouses()
        {
            Library.AddToListForSave(baseWarehouse, additionalWarehouse);
        }

        /// <summary>
        /// Keeps only images flagged for embedding, de-duplicated by upper-cased file name, with a
        /// null name treated as empty. For example, "logo.bmp" and "LOGO.BMP" produce a single
        /// stored entry.
        /// </summary>
        private void FillExtendedWarehouse()
        {
            var nameList = new List<string>();

            int count = baseWarehouse.Count();
            for (int i = 0; i < count; ++i)
            {
                ISchDataImage image = baseWarehouse.Get(i) as ISchDataImage;
                if (image != null && image.GetEmbedImage())
                {
                    string name = image.GetFileName() ?? string.Empty;
                    if (nameList.Contains(name.ToUpper()))
                        continue; // we have already processed this image -- step further

                    // The before-export event is raised ahead of the DataExists check, so a
                    // handler can supply the image data that the check then sees.
                    UpdateEmbeddedImageBeforeExport(image);

                    if (image.DataExists())
                    {
                        AddImageEmbeddedObjectToList(name, image, extendedWarehouse);
                        // A name is remembered only once data was stored, so a later image with
                        // the same name still gets a chance if this one had no data.
                        nameList.Add(name.ToUpper());
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing without an event handler; otherwise passes the object with the library's
        /// unit system and minor version to the handler.
        /// </summary>
        private void UpdateObjectAfterExport(ISchDataObject obj)
        {
            if (EventHandler == null)
                return;

            SchDataDataObjectImportExportEvent eventParameter = new SchDataDataObjectImportExportEvent(obj,
                SchDataUtils.GetUnitSystem(Library), Library.GetMinorVersion());
            EventHandler.HandleEvent((int)TEventDefs.eDataObjectAfterExport, eventParameter);
        }

        private void UpdateObjectBeforeExport(ISchDataObject obj)
        {
            if (EventHandler == null)
                return;

            SchDataDataObjectImportExportEvent eventParameter = new SchDataDataObjectImportExportEvent(obj,
                SchDataUtils.GetUnitSystem(Library), Library.GetMinorVersion());
            EventHandler.HandleEvent((int)TEventDefs.eDataObjectBeforeExport, eventParameter);
        }

        /// <summary>
        /// Raises the same before-export event as UpdateObjectBeforeExport, but for a single image.
        /// </summary>
        private void UpdateEmbeddedImageBeforeExport(ISchDataObject obj)
        {
            if (EventHandler == null)
                return;

            SchDataDataObjectImportExportEvent eventParameter = new SchDataDataObjectImportExportEvent(obj,
                SchDataUtils.GetUnitSystem(Library), Library.GetMinorVersion());
            EventHandler.HandleEvent((int)TEventDefs.eDataObjectBeforeExport, eventParameter);
        }

        /// <summary>
        /// The embedded object takes the image's file name and the raw bytes from its data
        /// provider. The image must also implement ISchDataDataProvider.
        /// </summary>
        private void AddImageEmbeddedObjectToList(string name, ISchDataImage image, List<SchDataEmbeddedObject> list)
        {
            SchDataEmbeddedObject extendedObject = new SchDataEmbeddedObject();
            extendedObject.SetName(name);

            extendedObject.SetData((image as ISchDataDataProvider).GetData());

            list.Add(extendedObject);
        }

        /// <summary>
        /// Writes the FileHeader stream: header text, total base object count as Weight, a fixed
        /// minor version of 2, the library unique ID, and the library's own format fields. After
        /// that come the component count and a summary for each component.
        /// </summary>
        private void WriteBaseWarehouseHeader()
        {
            Serializer.StartStream(string.Empty, "FileHeader");
            try
            {
                int warehouseSize = baseWarehouse.Count();

                Serializer.Export_Instruction(NRECORD, "RECORD");

                Serializer.Export_String(GetHeader(), "HEADER");
                Serializer.Export_LongInt(warehouseSize, "Weight");
                Serializer.Export_LongInt(2, "MinorVersion");
                Serializer.Export_String(Library.GetUniqueId(), "UniqueID");
                FileFormat.ExportToFile(Serializer, Library);

                // Calculate the number of Components
                int compCount = 0;
                for (int i = 0; i < warehouseSize; ++i)
                    if (baseWarehouse.Get(i) is ISchDataComponent)
                        compCount++;
                Serializer.Export_LongInt(compCount, "CompCount");

                // Entry suffixes use the component's position among components, not its position
                // in the base list. For example, the second component with two aliases writes
                // LibRef1, CompDescr1, PartCount1, AliasCount1, Comp1Alias0 and Comp1Alias1.
                int compIndex = 0;
                for (int i = 0; i < warehouseSize; ++i)
                {
                    ISchDataComponent component = baseWarehouse.Get(i) as ISchDataComponent;
                    if (component != null)
                    {
                        string index = compIndex.ToString();
                        Serializer.Export_DynamicString(component.GetLibReference(), "LibRef" + index);
                        Serializer.Export_String(component.GetComponentDescription(), "CompDescr" + index);
                        Serializer.Export_ShortInt(component.GetPartCount(), "PartCount" + index);

                        Serializer.Export_ShortInt(component.GetAliasList().GetCount(), "AliasCount" + index);

                        ISchDataAliasList aliasList = component.GetAliasList();
                        int aliasCount = aliasList.GetCount();
                        for (int j = 0; j < aliasCount; ++j)
                        {
                            string alias = aliasList.GetValue(j);
                            // Each alias gets its own section key, which the data pass uses to
                            // name that alias's redirection stream.
                            componentSectionKeyList.AddKey(alias, COMPONENTSECTIONKEYLEN);
                            Serializer.Export_DynamicString(alias, "Comp" + index + "Alias" + j);
                        }
                        compIndex++;

                        // The library reference key is registered after the aliases. It names the
                        // component's Data stream and all of its pin and additional streams.
                        componentSectionKeyList.AddKey(component.GetLibReference(), COMPONENTSECTIONKEYLEN);
                    }
                }
            }
            finally
            {
                Serializer.EndStream();
            }
        }

        /// <summary>
        /// Walks the base list in order. Each component starts a new keyed Data stream, and the
        /// non-component objects after it are written after that stream is started, until the next
        /// component comes. Entries that are not containers, or whose ID is unknown, are skipped
        /// but still counted for progress.
        /// </summary>
        private void WriteBaseWarehouseData()
        {
            int count = baseWarehouse.Count();
            InitializeStatus(GetStatusCommonString(), count);
            try
            {
                int compIndex = 0;
                List<ISchDataPin> lastSavedPins = null;

                // Save files
                for (int i = 0; i < count; ++i)
                {
                    try
                    {
                        ISchDataContainer container = baseWarehouse.Get(i) as ISchDataContainer;
                        if (container == null || container.GetObjectID() == TObjectId.eObjUnknown)
                            continue;

                        int binaryCode = SchDataUtils.GetBinaryCodeForObject(container);
                        // Codes up to 255 fit in the record byte. For example, 300 is written as
                        // 254 followed by an extended instruction carrying 300, while 41 is
                        // written as the single byte 41.
                        byte rtype = (binaryCode > 255) ? NRECORDEX : (byte)binaryCode;

                        ISchDataComponent component;
                        if ((component = container as ISchDataComponent) != null)
                        {
                            // Remembers the base-list position of the current component; the
                            // non-JSON path makes later owner indexes relative to it.
                            compIndex = i;
                            Serializer.Export_Byte(NRECORD, "RECORD");

                            // GetKey relies on the header pass having registered this library
                            // reference.
                            string index = componentSectionKeyList.GetKey(component.GetLibReference());

                            ISchDataAliasList aliasList = component.GetAliasList();
                            int aliasCount = aliasList.GetCount();
                            // For each alias, a Redirection stream under the alias's key holds the
                            // component's library reference as SectionName, so the alias leads to
                            // the real section.
                            for (int j = 0; j < aliasCount; ++j)
                            {
                                Serializer.StartStream(componentSectionKeyList.GetKey(aliasList.GetValue(j)), "Redirection");
                                Serializer.Export_Byte(NRECORD, "RECORD");
                                Serializer.Export_DynamicString(component.GetLibReference(), "SectionName");
                            }

                            Serializer.StartStream(index, "Data");

                            Serializer.Export_Instruction(rtype, "RECORD");
                            if (rtype == NRECORDEX)
                                Serializer.Export_InstructionEx(binaryCode, "RECORDEX");

                            // Orientation is reset before the component's fields are exported, so
                            // the stored component carries the reset orientation.
                            component.ResetOrientation();

                            FileFormat.ExportToFile(Serializer, container);

                            // Initialize the collection of Sch Pins to be written as another Streams
                            // below
                            lastSavedPins = new List<ISchDataPin>();
                            var pinsTuple = new Tuple<string, List<ISchDataPin>>(component.GetLibReference(), lastSavedPins);
                            componentPinsList.Add(pinsTuple);
                        }
                        else
                        {
                            // Except for JSON, the owner index becomes relative to the most recent
                            // component's position. For example, a stored owner index of 12 with
                            // the component at position 10 becomes 2.
                            if (Serializer.GetSerializerType() != TSerializerType.stJson)
                                container.SetOwnerIndexForSave(container.GetOwnerIndexForSave() - compIndex);

                            ISchDataPin pin;
                            if ((pin = container as ISchDataPin) != null)
                            {
                                // The null-conditional means pins that come before the first
                                // component are written but not collected for side data.
                                lastSavedPins?.Add(pin);

                                Serializer.Export_Instruction(rtype, "BINARY");
                            }
                            else
                            {
                                Serializer.Export_Instruction(rtype, "RECORD");
                                if (rtype == NRECORDEX)
                                    Serializer.Export_InstructionEx(binaryCode, "RECORDEX");
                            }

                            FileFormat.ExportToFile(Serializer, container);
                        }
                    }
                    finally
                    {
                        UpdateStatus(1);
                    }
                }
                // Closes the record sequence of the last open stream and ends it. The section key
                // table is then saved as its own root-level SectionKeys stream.
                Serializer.Export_Instruction(NRECORD, "RECORD");
                Serializer.EndStream();

                componentSectionKeyList.Save(Serializer, string.Empty, "SectionKeys");
            }
            finally
            {
                FinalizeStatus();
            }
        }

        /// <summary>
        /// Writes the Storage stream: a header, the image count as Weight, each embedded image
        /// preceded by the binary instruction, and a closing record.
        /// </summary>
        private void WriteExtendedWarehouseData()
        {
            int count = extendedWarehouse.Count;

            InitializeStatus(GetStatusCommonString(), count);
            try
            {
                Serializer.SetBreakLongLines(true);

                Serializer.StartStream(string.Empty, "Storage");
                Serializer.Export_Instruction(NRECORD, "RECORD");
                Serializer.Export_String("Icon storage", "HEADER");
                Serializer.Export_LongInt(count, "Weight");

                for (int i = 0; i < count; ++i)
                {
                    try
                    {
                        SchDataEmbeddedObject extendedObject = extendedWarehouse[i];
                        Serializer.Export_Instruction(BINARYZ, "BINARY");
                        extendedObject.ExportToFile(Serializer);
                    }
                    finally
                    {
                        UpdateStatus(1);
                    }
                }

                Serializer.Export_Instruction(NRECORD, "RECORD");
                Serializer.EndStream();
            }
            finally
            {
                FinalizeStatus();
            }
        }

        /// <summary>
        /// Builds up to eight kinds of pin side records per component from the pins cached during
        /// the data pass, then writes each non-empty kind as its own stream under the component's
        /// key. The working lists are reused and cleared per component, and progress advances once
        /// per base-list entry.
        /// </summary>
        private void PrepareAndWritePinsExtendedData()
        {
            int count = baseWarehouse.Count();
            InitializeStatus(GetStatusPinString(), count);
            try
            {
                // Prepare various collections of Verbose objects to store
                var unitFractionsList = new List<SchDataEmbeddedObject>();
                var descriptionsList = new List<SchDataEmbeddedObject>();
                var miscDataList = new List<SchDataEmbeddedObject>();
                var customTextDisplayList = new List<SchDataEmbeddedObject>();
                var wideTextList = new List<SchDataEmbeddedObject>();
                var symbolLineWidthList = new List<SchDataEmbeddedObject>();
                var packageLengthList = new List<SchDataEmbeddedObject>();
                var propagationList = new List<SchDataEmbeddedObject>();

                // Save files
                for (int i = 0; i < count; ++i)
                {
                    try
                    {
                        ISchDataComponent component;
                        if ((component = baseWarehouse.Get(i) as ISchDataComponent) == null)
                            continue;

                        // Matches by exact, case-sensitive library reference. If two components
                        // share a reference, the first cached pin list is used for both.
                        Tuple<string, List<ISchDataPin>> pinsTuple = componentPinsList.FirstOrDefault(
                            item => string.Equals(item.Item1, component.GetLibReference()));

                        List<ISchDataPin> pins = pinsTuple?.Item2;
                        if (pins == null)
                            continue;

                        unitFractionsList.Clear();
                        descriptionsList.Clear();
                        miscDataList.Clear();
                        customTextDisplayList.Clear();
                        wideTextList.Clear();
                        symbolLineWidthList.Clear();
                        packageLengthList.Clear();
                        propagationList.Clear();

                        int pinsSize = pins.Count;
                        // Each record is named by the pin's position within its component's pin
                        // list, so the third pin's records are named "2". A reader can pair them
                        // with pins in the order they were written.
                        for (int pinIndex = 0; pinIndex < pinsSize; ++pinIndex)
                        {
                            ISchDataPin pin = pins[pinIndex];

                            // handle Unit Fractions
                            AddPinFractionalPartsData(pin, pinIndex, unitFractionsList);

                            // handle Long Description
                            AddPinLongDescriptionData(pin, pinIndex, descriptionsList);

                            // handle Misc Data (just Swap ID Pair at the moment)
                            AddPinMiscDataData(pin, pinIndex, miscDataList);

                            // handle Name Custom Position/Font
                            AddPinCustomTextDisplayData(pin, pinIndex, customTextDisplayList);

                            // handle Wide Parameters
                            AddPinWideTextData(pin, pinIndex, wideTextList);

                            // handle Symbol Line Width
                            AddPinSymbolLineWidthData(pin, pinIndex, symbolLineWidthList);

                            // handle Package Length
                            AddPinPackageLengthData(pin, pinIndex, packageLengthList);

                            // handle Propagation Delay
                            AddPinPropagationData(pin, pinIndex, propagationList);
                        }

                        WritePinsExtendedData("PinFrac", component, unitFractionsList);
                        WritePinsExtendedData("PinDesc", component, descriptionsList);
                        WritePinsExtendedData("PinMiscData", component, miscDataList);
                        WritePinsExtendedData("PinTextData", component, customTextDisplayList);
                        WritePinsExtendedData("PinWideText", component, wideTextList);
                        WritePinsExtendedData("PinSymbolLineWidth", component, symbolLineWidthList);
                        WritePinsExtendedData("PinPackageLength", component, packageLengthList);
                        WritePinsExtendedData("PinPropagationDelay", component, propagationList);
                    }
                    finally
                    {
                        UpdateStatus(1);
                    }
                }
            }
            finally
            {
                FinalizeStatus();
            }
        }

        /// <summary>
        /// Skips pins whose location and length fit the unit grid exactly. For any other pin, it
        /// stores 12 bytes: the three fractional parts X, Y and length, each as a 4-byte int in
        /// BitConverter's machine byte order.
        /// </summary>
        private void AddPinFractionalPartsData(ISchDataPin pin, int index, List<SchDataEmbeddedObject> list)
        {
            // calculate fractional parts
            int offsetX, offsetY, length;
            if (PinFitsOnUnit_DXP2004SP1(pin, out offsetX, out offsetY, out length))
                return;

            using (var mem = new MemoryStream())
            {
                byte[] unitX = BitConverter.GetBytes(offsetX);
                mem.Write(unitX, 0, unitX.Length);
                byte[] unitY = BitConverter.GetBytes(offsetY);
                mem.Write(unitY, 0, unitY.Length);
                byte[] unitLength = BitConverter.GetBytes(length);
                mem.Write(unitLength, 0, unitLength.Length);

                SchDataEmbeddedObject extendedObject = new SchDataEmbeddedObject();
                extendedObject.SetData(mem.ToArray());
                extendedObject.SetName(index.ToString());

                list.Add(extendedObject);
            }
        }

        /// <summary>
        /// Only descriptions longer than 254 characters produce a record. For example, a
        /// 300-character description stores its last 46 characters as length-prefixed ASCII.
        /// </summary>
        private void AddPinLongDescriptionData(ISchDataPin pin, int index, List<SchDataEmbeddedObject> list)
        {
            string description = pin.GetDescription() ?? string.Empty;
            if (description.Length <= PA_LONG_DESCRIPTION_OFS)
                return;

            string longDescr = description.Substring(PA_LONG_DESCRIPTION_OFS,
                                                     description.Length - PA_LONG_DESCRIPTION_OFS);

            // this text field is Ansi Compatible only
            SchDataEmbeddedObject extendedObject = new SchDataEmbeddedObject();
            // Encoding.ASCII replaces any non-ASCII character with '?', so this part cannot hold
            // such text as is.
            WriteStringToDataObject(extendedObject, Encoding.ASCII, longDescr);
            extendedObject.SetName(index.ToString());

            list.Add(extendedObject);
        }

        /// <summary>
        /// Currently carries only the swap ID pair. It is written as a one-entry parameter string
        /// under PairSwapID in UTF-16, and only when the pair is non-empty.
        /// </summary>
        private void AddPinMiscDataData(ISchDataPin pin, int index, List<SchDataEmbeddedObject> list)
        {
            string swapIdPair = pin.GetSwapIdPair();
            if (string.IsNullOrEmpty(swapIdPair))
                return;

            string parameters = string.Empty;
            StrUtils.SetParameterValue(ref parameters, "PairSwapID", swapIdPair);

            SchDataEmbeddedObject extendedObject = new SchDataEmbeddedObject();
            WriteStringToDataObject(extendedObject, Encoding.Unicode, parameters);
            extendedObject.SetName(index.ToString());

            list.Add(extendedObject);
        }

        private void AddPinCustomTextDisplayData(ISchDataPin pin, int index, List<SchDataEmbeddedObject> list)
        {
            // When the name and the designator both use the normal position and font modes,
            // nothing is stored for this pin.
            if (
                pin.GetNamePositionMode() == TPinItemMode.ePinItemMode_Normal &&
                pin.GetNameFontMode() == TPinItemMode.ePinItemMode_Normal &&
                pin.GetDesignatorPositionMode() == TPinItemMode.ePinItemMode_Normal &&
                pin.GetDesignatorFontMode() == TPinItemMode.ePinItemMode_Normal
            )
            {
                return;
            }

            using (var mem = new MemoryStream())
            {
                // The name settings are written first and the designator settings second, each as
                // a variable-length block, so a reader must decode them in that order.
                WritePinTextDataToStream(mem,
                    pin.GetNamePositionMode(),
                    pin.GetNameCustomPositionMargin(),
                    pin.GetNameCustomRotationRelative(),
                    pin.GetNameCustomRotationAnchor(),
                    pin.GetNameFontMode(),
                    pin.GetNameCustomFontID(),
                    pin.GetNameCustomColor());

                WritePinTextDataToStream(mem,
                    pin.GetDesignatorPositionMode(),
                    pin.GetDesignatorCustomPositionMargin(),
                    pin.GetDesignatorCustomRotationRelative(),
                    pin.GetDesignatorCustomRotationAnchor(),
                    pin.GetDesignatorFontMode(),
                    pin.GetDesignatorCustomFontID(),
                    pin.GetDesignatorCustomColor());

                SchDataEmbeddedObject extendedObject = new SchDataEmbeddedObject();
                extendedObject.SetData(mem.ToArray());
                extendedObject.SetName(index.ToString());
                list.Add(extendedObject);
            }
        }

        /// <summary>
        /// Collects only the text fields that NeedToSaveParameter flags as long or non-ANSI into
        /// one UTF-16 parameter string. If no field qualifies, the pin gets no record.
        /// </summary>
        private void AddPinWideTextData(ISchDataPin pin, int index, List<SchDataEmbeddedObject> list)
        {
            string parameters = string.Empty;
            TryToSetParameterValue(ref parameters, "Desc", pin.GetDescription());
            TryToSetParameterValue(ref parameters, "Name", pin.GetName());
            TryToSetParameterValue(ref parameters, "Desig", pin.GetDesignator());
            TryToSetParameterValue(ref parameters, "SwapId", pin.GetSwapIdPin());
            TryToSetParameterValue(ref parameters, "SwapIDPart", pin.GetSwapIdPartAndPartPin());
            TryToSetParameterValue(ref parameters, "DefValue", pin.GetDefaultValue());

            if (string.IsNullOrEmpty(parameters))
                return;

            SchDataEmbeddedObject extendedObject = new SchDataEmbeddedObject();
            WriteStringToDataObject(extendedObject, Encoding.Unicode, parameters);
            extendedObject.SetName(index.ToString());
            list.Add(extendedObject);
        }

        /// <summary>
        /// Skipped when the pin has no symbol line width. Otherwise the enum's integer value is
        /// stored as text under SymBol_LineWidth.
        /// </summary>
        private void AddPinSymbolLineWidthData(ISchDataPin pin, int index, List<SchDataEmbeddedObject> list)
        {
            var lineWidth = pin.GetSymbolLineWidth();
            if (lineWidth == TSize.eNoSize)
                return;

            string parameters = string.Empty;
            StrUtils.SetParameterValue(ref parameters, "SymBol_LineWidth", ((int) lineWidth).ToString());

            SchDataEmbeddedObject extendedObject = new SchDataEmbeddedObject();
            WriteStringToDataObject(extendedObject, Encoding.Unicode, parameters);
            extendedObject.SetName(index.ToString());
            list.Add(extendedObject);
        }

        /// <summary>
        /// A package length of zero means nothing to store; any other value is written as a decimal
        /// string parameter.
        /// </summary>
        private void AddPinPackageLengthData(ISchDataPin pin, int index, List<SchDataEmbeddedObject> list)
        {
            int packageLength = pin.GetPinPackageLength();
            if (packageLength == 0)
                return;

            string parameters = string.Empty;
            StrUtils.SetParameterValue(ref parameters, "PinPackageLength", packageLength.ToString());

            SchDataEmbeddedObject extendedObject = new SchDataEmbeddedObject();
            WriteStringToDataObject(extendedObject, Encoding.Unicode, parameters);
            extendedObject.SetName(index.ToString());
            list.Add(extendedObject);
        }

        /// <summary>
        /// Skipped only when the delay is exactly zero. Otherwise StrUtils.DelayToString formats
        /// the value for the parameter string.
        /// </summary>
        private void AddPinPropagationData(ISchDataPin pin, int index, List<SchDataEmbeddedObject> list)
        {
            double propDelay = pin.GetPropagationDelay();
            if (propDelay == 0)
                return;

            string parameters = string.Empty;
            StrUtils.SetParameterValue(ref parameters,
                "PinPropagationDelay",
                StrUtils.DelayToString(propDelay));

            SchDataEmbeddedObject extendedObject = new SchDataEmbeddedObject();
            WriteStringToDataObject(extendedObject, Encoding.Unicode, parameters);
            extendedObject.SetName(index.ToString());
            list.Add(extendedObject);
        }

        /// <summary>
        /// Each non-empty list becomes a stream named streamName under the component's section key.
        /// It holds a header record, the record count as Weight, and each object preceded by the
        /// binary instruction, followed by a closing record.
        /// </summary>
        private void WritePinsExtendedData(string streamName, ISchDataComponent component, List<SchDataEmbeddedObject> list)
        {
            // if nothing to export (every Sch Pin has the default props/fonts)
            if (!list.Any())
                return;

            string index = componentSectionKeyList.GetKey(component.GetLibReference());
            Serializer.StartStream(index, streamName);

            Serializer.Export_Instruction(NRECORD, "RECORD");
            Serializer.Export_String(streamName, "HEADER");
            Serializer.Export_LongInt(list.Count, "Weight");

            foreach (SchDataEmbeddedObject extendedObject in list)
            {
                Serializer.Export_Instruction(BINARYZ, "BINARY");
                extendedObject.ExportToFile(Serializer);
            }

            Serializer.Export_Instruction(NRECORD, "RECORD");
            Serializer.EndStream();
        }

        /// <summary>
        /// A short LibAdditional stream with the header text and the additional-object count,
        /// written only when that list is not empty.
        /// </summary>
        private void WriteAdditionalWarehouseHeader()
        {
            Serializer.StartStream(string.Empty, "LibAdditional");

            try
            {
                Serializer.Export_Instruction(NRECORD, "RECORD");
                Serializer.Export_String(GetHeader(), "HEADER");
                Serializer.Export_LongInt(additionalWarehouse.Count(), "Weight");
            }
            finally
            {
                Serializer.EndStream();
            }
        }

        /// <summary>
        /// For each component in base-list order, opens an Additional stream under its key and
        /// writes a consecutive run of the additional list. The run ends at the first container
        /// that the component does not own, directly or through nested owners, and the next
        /// component resumes from there. This only writes everything when the additional list is
        /// grouped by component in the same order as the base list.
        /// </summary>
        private void WriteAdditionalWarehouseData()
        {
            int count = additionalWarehouse.Count();
            InitializeStatus(GetStatusCommonString(), count);
            try
            {
                int baseCount = baseWarehouse.Count();

                int compIndex = 0;
                for (int i = 0; i < baseCount; ++i)
                {
                    ISchDataComponent component = baseWarehouse.Get(i) as ISchDataComponent;
                    if (component != null)
                    {
                        // Two bases are captured: the component's position in the base list, and
                        // the position in the additional list where its run starts.
                        int localComponentIndex = i;
                        int localCompIndex = compIndex;
                        string index = componentSectionKeyList.GetKey(component.GetLibReference());
                        Serializer.StartStream(index, "Additional");
                        try
                        {
                            while (compIndex < count)
                            {
                                ISchDataContainer container;
                                if ((container = additionalWarehouse.Get(compIndex) as ISchDataContainer) != null)
                                {
                                    if (!ObjectInComponent(container, component))
                                        break;

                                    // The object's flag decides which base its owner index is made
                                    // relative to. For example, with the component at base
                                    // position 5 and its run starting at additional position 3, an
                                    // owner index of 4 becomes 1 against the additional base and 0
                                    // against the base-list base when it is 5.
                                    if (container.GetOwnerIndexForSaveAdditionalList())
                                        container.SetOwnerIndexForSave(container.GetOwnerIndexForSave() - localCompIndex);
                                    else
                                        container.SetOwnerIndexForSave(container.GetOwnerIndexForSave() - localComponentIndex);

                                    int binaryCode = SchDataUtils.GetBinaryCodeForObject(container);
                                    byte rtype = (binaryCode > 255) ? NRECORDEX : (byte)binaryCode;

                                    Serializer.Export_Instruction(rtype, "RECORD");
                                    if (rtype == NRECORDEX)
                                        Serializer.Export_InstructionEx(binaryCode, "RECORDEX");

                                    FileFormat.ExportToFile(Serializer, container);
                                }
                                // Entries that are not containers are stepped over without ending
                                // the run, but they still count toward progress.
                                compIndex++;
                                UpdateStatus(1);
                            }
                        }
                        finally
                        {
                            // Every component's Additional stream gets a closing record and is
                            // ended, even when it received no objects.
                            Serializer.Export_Instruction(NRECORD, "RECORD");
                            Serializer.EndStream();
                        }
                    }
                }
            }
            finally
            {
                FinalizeStatus();
            }
        }

        private void WriteBaseWarehouse()
        {
            WriteBaseWarehouseHeader();
            WriteBaseWarehouseData();
        }

        private void WriteExtendedWarehouse()
        {
            WriteExtendedWarehouseData();
            PrepareAndWritePinsExtendedData();
        }

        /// <summary>
        /// Writes nothing at all, not even the LibAdditional header, when there are no additional
        /// objects.
        /// </summary>
        private void WriteAdditionalWarehouse()
        {
            if (additionalWarehouse.Count() == 0)
                return;
            WriteAdditionalWarehouseHeader();
            WriteAdditionalWarehouseData();
        }

        /// <summary>
        /// Walks up the owner chain using reference comparison. It returns true when the component
        /// is any ancestor; the component itself is not counted, because the walk starts at the
        /// object's owner.
        /// </summary>
        private bool ObjectInComponent(ISchDataObject obj, ISchDataComponent component)
        {
            ISchDataObject immediateOwner = (ISchDataObject)component;
            ISchDataObject owner = obj.GetOwnerContainer();
            while (owner != null)
            {
                if (owner == immediateOwner)
                    return true;
                owner = owner.GetOwnerContainer();
            }
            return false;
        }

        /// <summary>
        /// Before emptying the list, removes parameters named HiddenNetName or PinUniqueId
        /// (ignoring case) from the pins that own them. Parameters with these names under any other
        /// owner are left where they are.
        /// </summary>
        private void ClearBaseWarehouse()
        {
            int count = baseWarehouse.Count();
            for (int i = 0; i < count; ++i)
            {
                ISchDataParameter parameter = baseWarehouse.Get(i) as ISchDataParameter;
                if (parameter != null)
                {
                    if (string.Equals(parameter.GetName(), "HiddenNetName", StringComparison.OrdinalIgnoreCase) ||
                        string.Equals(parameter.GetName(), "PinUniqueId", StringComparison.OrdinalIgnoreCase))
                    {
                        ISchDataPin pin;
                        if ((pin = parameter.GetOwnerContainer() as ISchDataPin) != null)
                            pin.Remove(parameter);
                    }
                }
            }

            baseWarehouse.Clear();
        }

        // This method tells if a Pin fits neatly into a grid where Pin stores
        // "Number of 10ths of schematic unit" instead of Location in
        // SchGrid.
        private bool PinFitsOnUnit_DXP2004SP1(ISchDataPin pin,
            out int locationX, out int locationY, out int length)
        {
            // Receives the whole part from each split; only the fractional parts matter here.
            int integralPart;

            // The three out values are always computed, whatever the earlier results, so the
            // caller can write them. The method returns true only if all three fractional parts
            // are zero.
            bool fitsLocationX = true;
            SchDataUtils.GetWholeAndFractionalPart_DXP2004SP2_To_DXP2004SP1(
                pin.GetLocation().X, out integralPart, out locationX);
            fitsLocationX &= (locationX == 0);

            bool fitsLocationY = fitsLocationX;
            SchDataUtils.GetWholeAndFractionalPart_DXP2004SP2_To_DXP2004SP1(
                pin.GetLocation().Y, out integralPart, out locationY);
            fitsLocationY &= (locationY == 0);

            bool fitsLength = fitsLocationY;
            SchDataUtils.GetWholeAndFractionalPart_DXP2004SP2_To_DXP2004SP1(
                pin.GetPinLength(), out integralPart, out length);
            fitsLength &= (length == 0);

            return fitsLength;
        }

        /// <summary>
        /// Stores the encoded bytes behind a 4-byte byte-count prefix. For example, "AB" in UTF-16
        /// gives a prefix of 4 followed by 4 data bytes, 8 bytes in total.
        /// </summary>
        private void WriteStringToDataObject(SchDataEmbeddedObject dataObject, Encoding encoding, string value)
        {
            using (var mem = new MemoryStream())
            {
                byte[] data = encoding.GetBytes(value);
                byte[] length = BitConverter.GetBytes(data.Length);
                mem.Write(length, 0, length.Length);
                mem.Write(data, 0, data.Length);

                dataObject.SetData(mem.ToArray());
            }
        }

        private void WritePinTextDataToStream(Stream stream, TPinItemMode positionMode, int customMargin,
            TRotationBy90 customRotationRelative, TPinTextRotationAnchor customRotationAnchor,
            TPinItemMode fontMode, int customFontID, uint customColor)
        {
            // Position and Rotation Data, if any
            byte verbData = 0;
            if (positionMode == TPinItemMode.ePinItemMode_Custom)
            {
                verbData |= 0x01;
                if (customRotationAnchor == TPinTextRotationAnchor.tra_ReferencePointLocation)
                    verbData |= 0x02;

                // Only the low two bits of the rotation value survive the mask. For example, a
                // value of 3 becomes 0b1100, and a value of 4 would be lost.
                verbData |= (byte)(((byte)customRotationRelative << 2) & 0b00001100);
            }

            // Font Data, if any (font is not default)
            if (fontMode == TPinItemMode.ePinItemMode_Custom)
                verbData |= 0x10;

            stream.WriteByte(verbData);
            // A custom position adds a 4-byte margin. For example, with a custom position,
            // rotation 1 and a custom font, the flag byte is 0x15 followed by 4 + 2 + 4 bytes, 11
            // bytes in all.
            if (positionMode == TPinItemMode.ePinItemMode_Custom)
            {
                byte[] margin = BitConverter.GetBytes(customMargin);
                stream.Write(margin, 0, margin.Length);
            }
            if (fontMode == TPinItemMode.ePinItemMode_Custom)
            {
                // A font ID above the font manager's count falls back to 1. The ID is then
                // translated for output and stored as 2 bytes, followed by the 4-byte color.
                int fontId = (customFontID > SchDataFontManager.Instance.GetFontCount()) ? 1 : customFontID;
                byte[] fontData = BitConverter.GetBytes((short)SchDataFontManager.Instance.GetFontIDOutTranslator(fontId));
                stream.Write(fontData, 0, fontData.Length);

                byte[] color = BitConverter.GetBytes(customColor);
                stream.Write(color, 0, color.Length);
            }
        }

        /// <summary>
        /// Saved only when non-empty and either at least 254 characters long or containing non-ANSI
        /// symbols. For example, a 10-character plain name is skipped, while a 254-character one is
        /// stored.
        /// </summary>
        private bool NeedToSaveParameter(string value)
        {
            return !string.IsNullOrEmpty(value) &&
                   (value.Length >= 254 ||
                    StrUtils.HasNonAnsiSymbols(value));
        }

        private void TryToSetParameterValue(ref string parameters, string name, string value)
        {
            if (NeedToSaveParameter(value))
                StrUtils.SetParameterValue(ref parameters, name, value);
        }

        /// <summary>
        /// Progress text uses only the file-name part of FileName, without its directory.
        /// </summary>
        private string GetStatusCommonString()
        {
            return "Saving " + System.IO.Path.GetFileName(FileName) +
                   " (Version 5.0)";
        }

        private string GetStatusPinString()
        {
            return "Updating Pin Data " + System.IO.Path.GetFileName(FileName) +
                   " (Version 5.0)";
        }
    }
}
