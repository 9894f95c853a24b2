/*
 * Loads a version-5 schematic library from the serializer into an ISchDataLibrary, either the
 * whole file or a single component found by library reference. The steps run in a fixed order: the
 * file header and section keys, then the "Data" records into the base warehouse, then embedded
 * binaries from the optional "Storage" stream, then per-component pin extension streams, then
 * per-component "Additional" records. Each record finds its owner by an index into one of the
 * warehouse lists, so entries skipped on load are kept as null placeholders to hold every
 * position. The warehouses and section keys are instance state, cleared when each Run ends, and
 * when an event handler is set they are handed out in an after-import event.
 */
using RT_SchDataModel;
using rt_basic;
using Rt_Schematic;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Melnotro.Sch.DataModel.FileFormats;
using Melnotro.Sch.DataModel.FontManager;
using Melnotro.Sch.DataModel.Interfaces;
using Melnotro.Sch.DataModel.Iterator;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Serialization;
using Melnotro.Sch.DataModel.Serialization.Types;
using Melnotro.Sch.DataModel.Events;
using Melnotro.Sch.DataModel.ImportExport.Types;
using TSize = Rt_Schematic.TSize;

namespace Melnotro.Sch.DataModel.ImportExport
{
    /// <summary>
    /// Every stream read here is opened and closed through the shared Serializer, so the reads in
    /// each method must follow the on-file field order exactly.
    /// </summary>
    public class SchDataImporterLibraryV5 : SchDataImporterExporterBase
    {
        /// <summary>
        /// Flat list of every record read from the "Data" streams, in file order; stored owner
        /// indices become positions in this list, and skipped records are kept as null so later
        /// positions stay aligned.
        /// </summary>
        readonly ISchDataObjectList baseWarehouse;
        /// <summary>
        /// Embedded binaries from the "Storage" stream, held until ProcessImportedExtendedWarehouse
        /// matches them to images by file name.
        /// </summary>
        readonly List<SchDataEmbeddedObject> extendedWarehouse;
        /// <summary>
        /// Records read from the per-component "Additional" streams; their owners may sit in this
        /// list or in baseWarehouse, so it is also kept with null placeholders.
        /// </summary>
        readonly ISchDataObjectList additionalWarehouse;

        /// <summary>
        /// Maps a component's library reference to the section name that prefixes its streams; it
        /// must be loaded before any GetKey call.
        /// </summary>
        readonly SchDataComponentSectionKeyList componentSectionKeyList;

        /// <summary>
        /// Typed view of the document being filled; components and header fields are written into
        /// it.
        /// </summary>
        readonly ISchDataLibrary library;

        /// <summary>
        /// When library is null a fresh SchDataLibrary is built and passed to the base class, so
        /// the import always has a target.
        /// </summary>
        public SchDataImporterLibraryV5(ISchDataLibrary library, string fileName, ISchDataSerializer serializer, IDataModelEventHandler eventHandler) 
            : base(library ?? new SchDataLibrary(null, TObjectId.eGraphicalObject), fileName, serializer, eventHandler)
        {
            // Read back from Document rather than from the argument, so that the substitute
            // library is used when the argument was null.
            this.library = Document as ISchDataLibrary;

            baseWarehouse = new SchDataObjectList();
            extendedWarehouse = new List<SchDataEmbeddedObject>();
            additionalWarehouse = new SchDataObjectList();
            componentSectionKeyList = new SchDataComponentSectionKeyList();
        }

        /// <summary>
        /// Imports the whole file; base.Run runs first, then each step, in order, since the later
        /// ones walk baseWarehouse and use section keys that ReadBaseWarehouse loaded.
        /// </summary>
        public override void Run()
        {
            base.Run();

            try
            {
                ImportBaseWarehouse();
                ImportExtendedWarehouse();
                ImportAdditionalWarehouse();
                UpdateDocumentAfterImport();
            }
            finally
            {
                // Runs even when a step throws, so a later Run on this instance never starts with
                // stale entries and indices.
                ClearData();
            }
        }

        /// <summary>
        /// Imports only the component named by libraryReference and returns it, or null when the
        /// reference, as a name or as an alias, cannot be resolved, or when the first record read
        /// is not a component. base.Run is not called on this path.
        /// </summary>
        public ISchDataComponent Run(string libraryReference)
        {
            try
            {
                // On a successful read baseWarehouse holds only this component and its children,
                // so the later steps touch only its streams.
                ISchDataComponent result = ReadBaseWarehouseForSingleComponent(libraryReference);
                if (result != null)
                {
                    ImportExtendedWarehouse();
                    ImportAdditionalWarehouse();
                    UpdateDocumentAfterImport();
                }

                return result;
            }
            finally
            {
                ClearData();
            }
        }

        /// <summary>
        /// Tells the base class this importer handles format version 5.
        /// </summary>
        protected override TFileFormatVersion GetVersion()
        {
            return TFileFormatVersion.eFileFormatVersion5;
        }

        /// <summary>
        /// Uses the serializer's own font id translator when it is a SchDataSerializer, otherwise
        /// the font manager's shared inbound translator.
        /// </summary>
        FontIdTranslator GetFontIdTranslator()
        {
            SchDataSerializer serializer = this.Serializer as SchDataSerializer;
            return (serializer == null) ? SchDataFontManager.Instance.FontIdInTranslator : serializer.GetFontIdTranlator();
        }

        void ImportBaseWarehouse()
        {
            // Components must be fully read before their implementation state is validated.
            ReadBaseWarehouse();
            ProcessImportedBaseWarehouse();
        }

        //The base warehouse needs to before the addition warehouse and the storage stream is optional, so do it this way.
        void ImportExtendedWarehouse()
        {
            // ReadExtendedWarehouse returns quietly when the stream is absent, leaving nothing to
            // match.
            ReadExtendedWarehouse();
            ProcessImportedExtendedWarehouse();

            // Pin extension streams are read whether or not a Storage stream existed.
            ReadAndProcessPinsExtendedData();
        }

        void ImportAdditionalWarehouse()
        {
            // Must come after the base read, since owner positions are computed against
            // baseWarehouse.
            ReadAdditionalWareHouse();
        }

        /// <summary>
        /// Walks every "Data" stream: each begins with one record, and when that record is a
        /// component its child records follow until an instruction of 0, or, for the Pickle
        /// serializer, until the next record code marks a new component.
        /// </summary>
        void ReadBaseWarehouse()
        {
            int dataWeight;
            // Reads the file header; the returned weight sizes the progress status.
            ImportLibrary(out dataWeight);

            // Section keys are loaded here because the later steps look up streams by each
            // component's section.
            componentSectionKeyList.Load(Serializer, string.Empty, "SectionKeys");

            // Progress is advanced once per child record read.
            InitializeStatus(GetStatusCommonString(), dataWeight);

            try
            {
                // With no "Data" stream nothing is read, but the finally block still closes the
                // status.
                if (Serializer.FindFirstStream("Data"))
                {
                    // i counts positions as components and children are read; a component's value
                    // becomes the base that relative owner indices are shifted by.
                    int i = 0;
                    do
                    {
                        // The first record of each stream is added to baseWarehouse whether or not
                        // it is a component.
                        byte instruction = 0;
                        Serializer.Import_Instruction(ref instruction, "RECORD");
                        ISchDataObject dataObject = CreateObject(instruction);
                        FileFormat.ImportFromFile(Serializer, dataObject);
                        baseWarehouse.Add(dataObject);

                        ISchDataComponent sComponent = dataObject as ISchDataComponent;
                        if (sComponent != null)
                        {
                            // Location and orientation are reset before the component is added to
                            // the library.
                            sComponent.ResetReferenceLocation();
                            sComponent.ResetOrientation();
                            library.AddComponent(sComponent);
                            // Records this component's position counter and moves past it, so its
                            // first child is counted one higher.
                            int parentIndex = i++;
                            Serializer.Import_Instruction(ref instruction, "RECORD");
                            while (instruction != 0)
                            {
                                dataObject = CreateObject(instruction);
                                FileFormat.ImportFromFile(Serializer, dataObject);
                               
                                // A skipped record still takes a slot, so any owner indices that
                                // come after it still match positions.
                                if (dataObject.GetIgnoreOnLoad())
                                {
                                    //Just cache a null.
                                    baseWarehouse.Add(null);
                                }
                                else
                                {
                                    baseWarehouse.Add(dataObject);
                                    // Pickle output stores owner indices shifted by one, so one is
                                    // taken off: a stored 11 becomes 10.
                                    if (Serializer.GetSerializerType() == TSerializerType.Pickle)
                                    {
                                        dataObject.SetOwnerIndexForSave(dataObject.GetOwnerIndexForSave() - 1);
                                    }
                                    else
                                    {
                                        // Other serializers store the owner relative to the
                                        // component: with parentIndex 10, a stored 0 becomes 10
                                        // and a stored 3 becomes 13.
                                        dataObject.SetOwnerIndexForSave(dataObject.GetOwnerIndexForSave() + parentIndex);
                                    }

                                    // Alias records keep their computed index without the range
                                    // check.
                                    if (dataObject.GetObjectID() != TObjectId.eAlias)
                                    {
                                        // Any index before the start or past the end of the list
                                        // falls back to the component itself; with 14 entries, a
                                        // computed 20 becomes parentIndex.
                                        if ((dataObject.GetOwnerIndexForSave() < 0) || (dataObject.GetOwnerIndexForSave() >= baseWarehouse.Count()))
                                        {
                                            dataObject.SetOwnerIndexForSave(parentIndex);
                                        }
                                    }

                                    // Resolves the owner by position in baseWarehouse, which
                                    // already holds the owner and this record.
                                    dataObject.UpdateOwner(baseWarehouse);
                                }
                     

                                i++;
                                UpdateStatus(1);

                                // Pickle streams may hold several components in sequence, so the
                                // next code is peeked without consuming it.
                                if (Serializer.GetSerializerType() == TSerializerType.Pickle)
                                {
                                    int peek = 0;
                                    Serializer.Peek_Instruction(ref peek, "RECORD");
                                    //ImportBreakingRecordCode in SchDataDocument,
                                    //marks the beginning of another component record.
                                    //So break out and go to the outer queue
                                    if (peek == (int)TSchDataRecordCode.ImportBreakingRecordCode)
                                        break;
                                }

                                // Reads the code of the next child; 0 ends this component.
                                Serializer.Import_Instruction(ref instruction, "RECORD");
                            }
                        }

                    } while (Serializer.FindNextStream());

                    // Closes the stream enumeration and the current stream once no further "Data"
                    // stream is found.
                    Serializer.FindCloseStream();
                    Serializer.EndStream();
                }
            }
            finally
            {
                // Always closes the progress status, even if a record fails to import.
                FinalizeStatus();
            }
        }

        /// <summary>
        /// Resolves libraryReference, possibly through an alias or a redirection, to the reference
        /// that owns data, then reads that section's "Data" stream. Unlike the full read, children
        /// are not filtered by GetIgnoreOnLoad, their owner indices are not shifted or
        /// range-checked, extended RecordEx codes are handled, and the component is not added to
        /// the library here.
        /// </summary>
        ISchDataComponent ReadBaseWarehouseForSingleComponent(string libraryReference)
        {
            int dataWeight;
            ImportLibrary(out dataWeight);

            componentSectionKeyList.Load(Serializer, string.Empty, "SectionKeys");

            // Section of the requested name, used only to look for a redirection or a "Data"
            // stream under it.
            string section = componentSectionKeyList.GetKey(libraryReference);
            string aliasReference = GetLibraryReferenceByAliasName(libraryReference, section);

            // An empty result means no component or alias matched; the caller returns null and
            // ClearData still runs.
            if (string.IsNullOrEmpty(aliasReference))
            {
                return null;
            }

            // The key is looked up again for the resolved reference, since data may live under a
            // different section.
            section = componentSectionKeyList.GetKey(aliasReference);
            Serializer.StartStream(section, "Data");
            
            byte instruction = 0;

            Serializer.Import_Instruction(ref instruction, "RECORD");
            // If the first record is not a component nothing more is read; the stream is still
            // closed and null is returned.
            ISchDataComponent schComp = CreateObject(instruction) as ISchDataComponent;
            if (schComp != null)
            {
                FileFormat.ImportFromFile(Serializer, schComp);
                // The component is the only record before its children, so it sits at position 0
                // and stored owner indices are used as positions without an offset.
                baseWarehouse.Add(schComp);

                Serializer.Import_Instruction(ref instruction, "RECORD");
                while (instruction != 0)
                {
                    int obInstruction = 0;
                    // A RecordEx code means the real object code follows as a wider value under
                    // "RECORDEX".
                    if (instruction == TSchDataRecordCode.RecordEx)
                        Serializer.Import_InstructionEx(ref obInstruction, "RECORDEX");
                    else
                        obInstruction = instruction;

                    ISchDataObject dataObject = CreateObject(obInstruction);
                    FileFormat.ImportFromFile(Serializer, dataObject);
                    baseWarehouse.Add(dataObject);

                    dataObject.UpdateOwner(baseWarehouse);

                    Serializer.Import_Instruction(ref instruction, "RECORD");
                }

                // Implementation state is validated before primitive accessibility is updated.
                schComp.ValidateImplementationsCurrentState();

                // #12703:[Xbranch File Format][SchImport] Throw 'PrimData take wrong serial' exception as load/save MelnotroLiveLib odb on sch doc/lib.
                // Fix 1: make sure all components and its compushpin have an effective current state.
                // Fix 2: properly handle pin of comp with pinUniqueId parameter.
                schComp.UpdatePrimitivesAccessibility();

                // Location and orientation are reset last, after the children are attached.
                schComp.ResetReferenceLocation();
                schComp.ResetOrientation();
            }

            // Closes the "Data" stream opened above; for a non-component first record this is the
            // only call after the read.
            Serializer.EndStream();

            return schComp;
        }

        /// <summary>
        /// Reads the optional "Storage" stream into extendedWarehouse; if StartStream throws for
        /// any reason, the stream is treated as absent and nothing is read.
        /// </summary>
        void ReadExtendedWarehouse()
        {
            try
            {
                Serializer.StartStream(string.Empty, "Storage");
            }
            catch
            {
                return;
            }

            // The record code and header are read only to move past them; Weight gives the number
            // of entries that follow.
            byte instruction = 0;
            Serializer.Import_Instruction(ref instruction, "RECORD");
            string header = string.Empty;
            Serializer.Import_String(ref header, "HEADER");

            int dataWeight = 0;
            Serializer.Import_LongInt(ref dataWeight, "Weight");

            InitializeStatus(GetStatusCommonString(), dataWeight);

            try
            {
                // Each entry starts with a code; only StorageBinary entries carry an embedded
                // object, and other codes read nothing further.
                for (int i = 0; i < dataWeight; i++)
                {
                    Serializer.Import_Instruction(ref instruction, "BINARY");
                    if (instruction == TSchDataRecordCode.StorageBinary)
                    {
                        SchDataEmbeddedObject schEmbeded = new SchDataEmbeddedObject();
                        schEmbeded.ImportFromFile(Serializer);
                        //We record all embedded object first, will link/assign them to the corresponding data objects later.
                        extendedWarehouse.Add(schEmbeded);
                    }
                    // Progress moves once per entry, whether or not it held a binary.
                    UpdateStatus(1);
                }
            }
            finally
            {
                FinalizeStatus();
            }

            Serializer.EndStream();
        }

        /// <summary>
        /// Opens "LibAdditional" for its header and weight, then, while it is still open, opens
        /// each component's "Additional" stream in turn and reads its records into
        /// additionalWarehouse. Without "LibAdditional" no additional record is read at all.
        /// </summary>
        void ReadAdditionalWareHouse()
        {
            if (!Serializer.StreamExists(string.Empty, "LibAdditional"))
            {
                return;
            }

            Serializer.StartStream(string.Empty, "LibAdditional");

            try
            {
                byte instruction = 0;
                Serializer.Import_Instruction(ref instruction, "RECORD");
                string header = string.Empty;
                Serializer.Import_String(ref header, "HEADER");

                int dataWeight = 0;
                Serializer.Import_LongInt(ref dataWeight, "Weight");

                InitializeStatus(GetStatusCommonString(), dataWeight);

                try
                {
                    // Number of records added to additionalWarehouse so far, null placeholders
                    // included, so it matches that list's count.
                    int parentCount = 0;

                    // Only base entries present before this loop are scanned; components are found
                    // by type, and null placeholders fail the cast.
                    int parentTotalCount = baseWarehouse.Count();
                    for (int i = 0; i < parentTotalCount; i++)
                    {
                        ISchDataComponent sComponent = baseWarehouse.Get(i) as ISchDataComponent;
                        if (sComponent != null)
                        {
                            // The component's section names its own "Additional" stream;
                            // components without one are skipped.
                            string section = componentSectionKeyList.GetKey(sComponent.GetLibReference());
                            if (Serializer.StreamExists(section, "Additional"))
                            {
                                Serializer.StartStream(section, "Additional");
                                try
                                {
                                    // Snapshot per component: its base position, and the size of
                                    // additionalWarehouse when its stream starts.
                                    int baseParentIndex = i;
                                    int baseParentCount = parentCount;
                                    Serializer.Import_Instruction(ref instruction, "RECORD");
                                    // Reads records until an instruction of 0 ends this
                                    // component's stream.
                                    while (instruction != 0)
                                    {
                                        //Filter out TSchDataRepeatRecordCount and TSchDataRepeatRecordBeginning
                                        //Extra check if not fail to load.
                                        if ((instruction != TSchDataRecordCode.RepeatRecordCount) &&
                                            (instruction != TSchDataRecordCode.RepeatRecordBeginning))
                                        {
                                            // Repeat-marker codes are skipped without creating
                                            // objects or using a slot.
                                            ISchDataObject dataObject = CreateObject(instruction);
                                            FileFormat.ImportFromFile(Serializer, dataObject);

                                            // A null keeps the slot so later additional owner
                                            // indices still match positions.
                                            if (dataObject.GetIgnoreOnLoad())
                                            {
                                                //Just cache a null.
                                                additionalWarehouse.Add(null);
                                            }
                                            else
                                            {
                                                additionalWarehouse.Add(dataObject);

                                                //Additional data object can have owner indices pointing into a base obj. list or a additional obj list.
                                                //For legacy reasons, Additional data objects are ordered first into base obj. list, so need to
                                                //"re-map" their indices to additional obj. list to properly link owners.
                                                ISchDataObjectList objList = dataObject.GetOwnerIndexForSaveAdditionalList() ? additionalWarehouse : baseWarehouse;
                                                // The base used depends on which list the owner
                                                // lives in: with the component at base position 5
                                                // and 4 earlier additional records, a base-owned
                                                // record with stored 0 resolves to 5, and an
                                                // additional-owned record with stored 1 resolves to
                                                // 4 + 1 = 5 in additionalWarehouse.
                                                int parentIndex = dataObject.GetOwnerIndexForSaveAdditionalList() ? baseParentCount : baseParentIndex;

                                                //Just like Base data Objs, Additional data objs will have owner indices calculated
                                                //relative to their base owner obj ids.
                                                dataObject.SetOwnerIndexForSave(dataObject.GetOwnerIndexForSave() + parentIndex);

                                                // Out-of-range results fall back to the chosen base
                                                // value, checked against the list the owner will be
                                                // taken from.
                                                if ((dataObject.GetOwnerIndexForSave() < 0) || (dataObject.GetOwnerIndexForSave() >= objList.Count()))
                                                {
                                                    dataObject.SetOwnerIndexForSave(parentIndex);
                                                }

                                                dataObject.UpdateOwner(objList);
                                            }

                                            // Counted only for records that took a slot, keeping
                                            // parentCount equal to additionalWarehouse's count.
                                            parentCount++;
                                        }

                                        // Progress counts every record read, repeat markers
                                        // included.
                                        UpdateStatus(1);
                                        Serializer.Import_Instruction(ref instruction, "RECORD");
                                    }
                                }
                                finally
                                {
                                    // Closes the component's "Additional" stream even if a record
                                    // fails, leaving "LibAdditional" as the open stream.
                                    Serializer.EndStream();
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // Closes the status opened after the header was read.
                    FinalizeStatus();
                }
            }
            finally
            {
                // Closes "LibAdditional" itself.
                Serializer.EndStream();
            }
        }

        /// <summary>
        /// Validates the implementation state of each component in baseWarehouse; other records and
        /// null placeholders are passed over.
        /// </summary>
        void ProcessImportedBaseWarehouse()
        {
            int count = baseWarehouse.Count();
            for (int i = 0; i < count; i++)
            {
                ISchDataComponent component = baseWarehouse.Get(i) as ISchDataComponent;
                if (component != null)
                {
                    component.ValidateImplementationsCurrentState();
                }
            }
        }

        /// <summary>
        /// Gives each image in baseWarehouse the bytes of every embedded object whose name equals
        /// the image's file name, ignoring case. One blob may fill several images, and if several
        /// blobs share a name the last one in extendedWarehouse wins.
        /// </summary>
        void ProcessImportedExtendedWarehouse()
        {
            int totalCount = baseWarehouse.Count();

            foreach (SchDataEmbeddedObject sObj in extendedWarehouse)
            {
                for (int i = 0; i < totalCount; i++)
                {
                    ISchDataImage image = baseWarehouse.Get(i) as ISchDataImage;
                    ISchDataImage cImage = image;
                    // Only non-null images are compared; other records and null slots are skipped.
                    if ((image != null) && string.Equals(sObj.GetName(), cImage.GetFileName(), StringComparison.OrdinalIgnoreCase))
                    {
                        ((ISchDataDataProvider)cImage).SetData(sObj.GetData());
                    }
                }
            }
        }

        /// <summary>
        /// For each component, reads each optional pin stream under its section and applies it to
        /// the pins. PinWideText is applied after PinDesc, so a "Desc" value there replaces the
        /// description PinDesc extended. Progress counts every base entry, not only components.
        /// </summary>
        void ReadAndProcessPinsExtendedData()
        {
            int count = baseWarehouse.Count();
            InitializeStatus(GetStatusPinString(), count);

            try
            {
                for (int i = 0; i < count; i++)
                {
                    ISchDataComponent component = baseWarehouse.Get(i) as ISchDataComponent;
                    if (component != null)
                    {
                        // Embedded object names are indices into this list, so its order, as the
                        // iterator yields pins, decides which pin each entry updates.
                        List<ISchDataPin> pinList = GetPinListFromComponent(component);
                        // One list reused for every stream; ReadPinsExtendedData clears it before
                        // each read.
                        List<SchDataEmbeddedObject> dataObjectList = new List<SchDataEmbeddedObject>();
                        if (ReadPinsExtendedData("PinFrac", component, dataObjectList))
                        {
                            UpdatePinsFractionalCoords(pinList, dataObjectList);
                        }

                        if (ReadPinsExtendedData("PinDesc", component, dataObjectList))
                        {
                            UpdatePinsLongDescriptions(pinList, dataObjectList);
                        }

                        if (ReadPinsExtendedData("PinMiscData", component, dataObjectList))
                        {
                            UpdatePinsMiscData(pinList, dataObjectList);
                        }

                        if (ReadPinsExtendedData("PinTextData", component, dataObjectList))
                        {
                            UpdatePinsCustomTextDisplay(pinList, dataObjectList);
                        }

                        if (ReadPinsExtendedData("PinWideText", component, dataObjectList))
                        {
                            UpdatePinsWideText(pinList, dataObjectList);
                        }

                        if (ReadPinsExtendedData("PinSymbolLineWidth", component, dataObjectList))
                        {
                            UpdatePinsSymbolLineWidth(pinList, dataObjectList);
                        }

                        if (ReadPinsExtendedData("PinPackageLength", component, dataObjectList))
                        {
                            UpdatePinPackageLengths(pinList, dataObjectList);
                        }

                        if (ReadPinsExtendedData("PinPropagationDelay", component, dataObjectList))
                        {
                            UpdatePinPropagationDelays(pinList, dataObjectList);
                        }
                    }

                    UpdateStatus(1);
                }
            }
            finally
            {
                FinalizeStatus();
            }
        }

        /// <summary>
        /// Fills list with the StorageBinary entries of the named stream and returns true, or
        /// returns false with list left empty when the component's section lacks that stream. The
        /// layout is the same as the "Storage" stream: record code, header, count, then entries.
        /// </summary>
        bool ReadPinsExtendedData(string streamName, ISchDataComponent component, List<SchDataEmbeddedObject> list)
        {
            list.Clear();
            // Streams are found by section key, so a component with the same library reference as
            // another shares its pin streams.
            string section = componentSectionKeyList.GetKey(component.GetLibReference());
            if (!Serializer.StreamExists(section, streamName))
            {
                return false;
            }

            Serializer.StartStream(section, streamName);
            byte instruction = 0;
            Serializer.Import_Instruction(ref instruction, "RECORD");
            string header = string.Empty;
            Serializer.Import_String(ref header, "HEADER");

            int dataWeight = 0;
            Serializer.Import_LongInt(ref dataWeight, "Weight");

            // Weight is the entry count; entries with other codes are consumed without reading
            // further.
            for (int i = 0; i < dataWeight; i++)
            {
                Serializer.Import_Instruction(ref instruction, "BINARY");
                if (instruction == TSchDataRecordCode.StorageBinary)
                {
                    SchDataEmbeddedObject schEmbeded = new SchDataEmbeddedObject();
                    schEmbeded.ImportFromFile(Serializer);
                    //We record all embedded object first, will link/assign them to the corresponding data objects later.
                    list.Add(schEmbeded);
                }
            }

            Serializer.EndStream();

            return true;
        }

        /// <summary>
        /// Collects the pins that are direct children of the component, using PinObjectSet as the
        /// filter; the position of each pin here is the index pin streams refer to.
        /// </summary>
        List<ISchDataPin> GetPinListFromComponent(ISchDataComponent component)
        {
            SchDataIterator iterator = new SchDataIterator(component);
            iterator.SetDepth(TLookupDepth.eChildren);

            iterator.AddObjectIdFilter(SchDataConsts.PinObjectSet);
            List<ISchDataPin> pinList = new List<ISchDataPin>();
            foreach (ISchDataPin pin in iterator)
            {
                pinList.Add(pin);
            }

            return pinList;
        }

        /// <summary>
        /// Empties all shared state so the next Run starts fresh; called from both Run overloads in
        /// their finally blocks.
        /// </summary>
        void ClearData()
        {
            baseWarehouse.Clear();
            extendedWarehouse.Clear();
            additionalWarehouse.Clear();
            componentSectionKeyList.ClearAll();
        }

        /// <summary>
        /// Replaces labels, graphical objects, implementation image file holders, and parameters
        /// named DefaultNet, HiddenNetName or PinUniqueId (ignoring case) with null in
        /// baseWarehouse, keeping every other entry in place so positions do not move.
        /// </summary>
        void ClearBaseWarehouse()
        {
            int totalCount = baseWarehouse.Count();

            for (int i = 0; i < totalCount; i++)
            {
                ISchDataObject obj = baseWarehouse.Get(i);

                if (obj != null)
                {
                    // Any other object ID is left as it is.
                    switch (obj.GetObjectID())
                    {
                        case TObjectId.eLabel:
                        case TObjectId.eGraphicalObject:
                        case TObjectId.eImplementationImageFileHolder:
                            {
                                baseWarehouse.Update(i, null);
                                break;
                            }
                        case TObjectId.eParameter:
                            {
                                // Safe cast by ID: the eParameter case is expected to hold an
                                // ISchDataParameter.
                                string name = (obj as ISchDataParameter).GetName();
                                if (string.Equals(name, "DefaultNet", StringComparison.OrdinalIgnoreCase) ||
                                    string.Equals(name, "HiddenNetName", StringComparison.OrdinalIgnoreCase) ||
                                    string.Equals(name, "PinUniqueId", StringComparison.OrdinalIgnoreCase))
                                {
                                    baseWarehouse.Update(i, null);
                                }

                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the "FileHeader" stream in on-file order: record code and header (discarded),
        /// Weight returned through weight, MinorVersion and UniqueID stored on the library, then
        /// the library's own fields through FileFormat.
        /// </summary>
        void ImportLibrary(out int weight)
        {
            Serializer.StartStream(string.Empty, "FileHeader");
            byte instruction = 0;
            Serializer.Import_Instruction(ref instruction, "RECORD");
            string header = string.Empty;
            Serializer.Import_String(ref header, "HEADER");

            weight = 0;
            Serializer.Import_LongInt(ref weight, "Weight");

            int minorversion = 0;
            Serializer.Import_LongInt(ref minorversion, "MinorVersion");
            library.SetMinorVersion(minorversion);

            string uniqueId = string.Empty;
            Serializer.Import_String(ref uniqueId, "UniqueID");
            // An empty UniqueID leaves the library's existing id unchanged.
            if (!string.IsNullOrEmpty(uniqueId))
            {
                library.SetUniqueId(uniqueId);
            }

            FileFormat.ImportFromFile(Serializer, library);
            Serializer.EndStream();
        }

        /// <summary>
        /// Finds the reference that holds a component's data. A "Redirection" stream in the section
        /// gives its SectionName; an existing "Data" stream means the name is already right;
        /// otherwise the file header's component table is scanned, and the first LibRef matching
        /// the name or any of its aliases, ignoring case, is returned. Returns an empty string when
        /// nothing matches.
        /// </summary>
        string GetLibraryReferenceByAliasName(string aliasName, string section)
        {
            byte instruction = 0;

            if (Serializer.StreamExists(section, "Redirection"))
            {
                Serializer.StartStream(section, "Redirection");
                // The record code is read to move past it; only SectionName is used.
                Serializer.Import_Instruction(ref instruction, "RECORD");

                string sectionName = string.Empty;
                Serializer.Import_DynamicString(ref sectionName, "SectionName");
                Serializer.EndStream();
                return sectionName;
            }

            if (Serializer.StreamExists(section, "Data"))
            {
                return aliasName;
            }

            // The header is opened again here, since the earlier ImportLibrary call closed it.
            Serializer.StartStream(string.Empty, "FileHeader");

            try
            {
                Serializer.Import_Instruction(ref instruction, "RECORD");

                int count = 0;
                Serializer.Import_LongInt(ref count, "CompCount");

                // Fields are read by indexed names, for example "LibRef2", "AliasCount2" and
                // "Comp2Alias0" for the third component's first alias.
                for (int i = 0; i < count; ++i)
                {
                    string libRef = string.Empty;
                    Serializer.Import_DynamicString(ref libRef, "LibRef" + i.ToString());

                    if (string.Equals(libRef, aliasName, StringComparison.OrdinalIgnoreCase))
                    {
                        // A match on the reference itself returns before that component's aliases
                        // are read.
                        return libRef;
                    }

                    int aliasCount = 0;
                    Serializer.Import_ShortInt(ref aliasCount, "AliasCount" + i.ToString());

                    for (int j = 0; j < aliasCount; ++j)
                    {
                        string alias = string.Empty;
                        Serializer.Import_DynamicString(ref alias, string.Format("{0}{1}{2}{3}", "Comp", i, "Alias", j));

                        if (string.Equals(alias, aliasName, StringComparison.OrdinalIgnoreCase))
                        {
                            return libRef;
                        }
                    }
                }
            }
            finally 
            {
                // Closes the header on every exit, the early returns included.
                Serializer.EndStream();
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds an empty object for a record code, in the document's unit system; it takes an int
        /// so extended RecordEx codes fit.
        /// </summary>
        ISchDataObject CreateObject(int binCode)
        {
            return FileFormatUtils.CreateObjectByBinaryCode(binCode, SchDataUtils.GetUnitSystem(Document));
        }

        /// <summary>
        /// Only with an event handler are entries nulled by ClearBaseWarehouse and the warehouses
        /// sent in the after-import event; without one the lists are left untouched until
        /// ClearData.
        /// </summary>
        void UpdateDocumentAfterImport()
        {
          if (EventHandler != null)
          {
            ClearBaseWarehouse();
            SchDataAfterImportDocumentEvent schEvent = new SchDataAfterImportDocumentEvent(Document, baseWarehouse, additionalWarehouse);
            EventHandler.HandleEvent(TSchDataEventType.eAfterImportDocumentEvent, schEvent);
          }
        }

        /// <summary>
        /// Decodes three 4-byte integers, X offset, Y offset and length offset, in the byte order
        /// BitConverter uses. Empty data gives three zeros; if fewer than 12 bytes exist, unread
        /// buffer bytes stay zero.
        /// </summary>
        void ReadFractionalParts(SchDataEmbeddedObject dataObject, out int locationX, out int locationY, out int length)
        {
            locationX = 0;
            locationY = 0;
            length = 0;

            var data = dataObject.GetData();
            if (data.Length == 0)
            {
                return;
            }

            using (MemoryStream stream = new MemoryStream(data))
            {
                byte[] intBuffer = new byte[4];
                stream.Read(intBuffer, 0, intBuffer.Length);
                locationX = BitConverter.ToInt32(intBuffer, 0);

                byte[] intBuffer1 = new byte[4];
                stream.Read(intBuffer1, 0, intBuffer1.Length);
                locationY = BitConverter.ToInt32(intBuffer1, 0);

                byte[] intBuffer2 = new byte[4];
                stream.Read(intBuffer2, 0, intBuffer2.Length);
                length = BitConverter.ToInt32(intBuffer2, 0);
            }
        }

        /// <summary>
        /// Adds decoded offsets to pins picked by the numeric name of each entry; names that do not
        /// parse or fall outside the pin list are skipped. Example: a pin at (100, 200) with length
        /// 300 and data (5, -3, 7) ends at (105, 197) with length 307.
        /// </summary>
        void UpdatePinsFractionalCoords(List<ISchDataPin> pinList, List<SchDataEmbeddedObject> dataObjectList)
        {
            foreach (SchDataEmbeddedObject obj in dataObjectList)
            {
                int index = 0;
                if (int.TryParse(obj.GetName(), out index))
                {
                    if ((index >= 0) && (index < pinList.Count))
                    {
                        int locationX, locationY, length;
                        ReadFractionalParts(obj, out locationX, out locationY, out length);
                        ISchDataPin pin = pinList[index];
                        // The changed location is written back through SetLocation.
                        TLocation location = pin.GetLocation();
                        location.X += locationX;
                        location.Y += locationY;
                        pin.SetLocation(location);

                        pin.SetPinLength(pin.GetPinLength() + length);
                    }
                }
            }
        }

        /// <summary>
        /// Decodes a 4-byte length prefix followed by that many bytes in the given encoding. Null
        /// or empty data, or a negative length, gives an empty string, and a length past the end is
        /// clipped: with 10 bytes of data and a prefix of 20, the 6 remaining bytes are decoded.
        /// The prefix counts bytes, so UTF-16 text takes two per character.
        /// </summary>
        void ReadStringFromDataObject(SchDataEmbeddedObject dataObject, Encoding encoding, out string value)
        {
            value = string.Empty;
            var data = dataObject.GetData();
            if (data == null || data.Length == 0)
            {
                return;
            }

            using (MemoryStream stream = new MemoryStream(data))
            {
                byte[] intBuffer = new byte[4];
                stream.Read(intBuffer, 0, intBuffer.Length);
                int length = BitConverter.ToInt32(intBuffer, 0);
                if (length < 0)
                {
                    return;
                }

                long available = stream.Length - stream.Position;
                if (length > available)
                {
                    length = (int)available;
                }

                byte[] strBuffer = new byte[length];
                stream.Read(strBuffer, 0, strBuffer.Length);

                value = encoding.GetString(strBuffer);
            }
        }

        /// <summary>
        /// Reads one pin-text block: a flag byte, then a 4-byte margin if bit 0 is set, then a
        /// 2-byte font id and a 4-byte colour if bit 4 is set. Bit 1 picks the rotation anchor and
        /// bits 2–3 the rotation. Example: flags 23 (16+4+2+1) give a custom position anchored at
        /// the pin location with rotation value (23 &amp; 12) &gt;&gt; 2 = 1, and a custom font.
        /// </summary>
        void ReadPinTextDataFromStream(Stream stream, out TPinItemMode positionMode, out int customMargin, out TRotationBy90 customRotationRelative,
            out TPinTextRotationAnchor customRotationAnchor, out TPinItemMode fontMode, out int customFontID, out uint customColor)
        {
            // ReadByte returns -1 at the end of the stream, which the cast turns into 255, with
            // every flag bit set.
            byte isDefault = (byte)stream.ReadByte();

            customRotationAnchor = TPinTextRotationAnchor.ePinLocation;
            customRotationRelative = TRotationBy90.eRotate0;
            customMargin = 0;

            positionMode = ((isDefault & 1) == 0) ? TPinItemMode.eDefault : TPinItemMode.eCustom;
            if (positionMode == TPinItemMode.eCustom)
            {
                // A set bit 1 means the pin location; a clear bit means the symbol centre.
                customRotationAnchor = (isDefault & 2) != 0 ? TPinTextRotationAnchor.ePinLocation : TPinTextRotationAnchor.eSymbolCenter;
                customRotationRelative = (TRotationBy90)((isDefault & 12) >> 2);

                byte[] intBuffer1 = new byte[4];
                stream.Read(intBuffer1, 0, intBuffer1.Length);
                customMargin = BitConverter.ToInt32(intBuffer1, 0);
            }

            // Left at -1 and 0 when the font mode is the default.
            customFontID = -1;
            customColor = 0;

            fontMode = ((isDefault & 16) == 0) ? TPinItemMode.eDefault : TPinItemMode.eCustom;
            if (fontMode == TPinItemMode.eCustom)
            {
                byte[] shortBuffer = new byte[2];
                stream.Read(shortBuffer, 0, shortBuffer.Length);
                short tempID = BitConverter.ToInt16(shortBuffer, 0);
                // The stored id is mapped through the translator chosen by GetFontIdTranslator.
                customFontID = SchDataFontManager.Instance.GetFontIDInTranslator(tempID, GetFontIdTranslator());

                byte[] intBuffer = new byte[4];
                stream.Read(intBuffer, 0, intBuffer.Length);
                customColor = BitConverter.ToUInt32(intBuffer, 0);
            }
        }

        /// <summary>
        /// Appends the ASCII text to each pin's existing description rather than replacing it.
        /// </summary>
        void UpdatePinsLongDescriptions(List<ISchDataPin> pinList, List<SchDataEmbeddedObject> dataObjectList)
        {
            foreach (SchDataEmbeddedObject obj in dataObjectList)
            {
                int index = 0;
                if (int.TryParse(obj.GetName(), out index))
                {
                    if ((index >= 0) && (index < pinList.Count))
                    {
                        string value;
                        ReadStringFromDataObject(obj, Encoding.ASCII, out value);
                        ISchDataPin pin = pinList[index];
                        pin.SetDescription(pin.GetDescription() + value);
                    }
                }
            }
        }

        /// <summary>
        /// Takes only the PairSwapID value from the UTF-16 text, and sets it as the pin's pair swap
        /// id when present.
        /// </summary>
        void UpdatePinsMiscData(List<ISchDataPin> pinList, List<SchDataEmbeddedObject> dataObjectList)
        {
            foreach (SchDataEmbeddedObject obj in dataObjectList)
            {
                int index = 0;
                if (int.TryParse(obj.GetName(), out index))
                {
                    if ((index >= 0) && (index < pinList.Count))
                    {
                        string value;
                        ReadStringFromDataObject(obj, Encoding.Unicode, out value);
                        string result;
                        if (StrUtils.GetParameterValue(value, "PairSwapID", false, out result))
                        {
                            pinList[index].SetSwapIdPair(result);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each entry holds two blocks read one after the other from one stream: the first sets the
        /// pin name's display options, the second the designator's. Empty data is skipped before
        /// the index is checked.
        /// </summary>
        void UpdatePinsCustomTextDisplay(List<ISchDataPin> pinList, List<SchDataEmbeddedObject> dataObjectList)
        {
            foreach (SchDataEmbeddedObject obj in dataObjectList)
            {
                int index = 0;
                if (int.TryParse(obj.GetName(), out index))
                {
                    byte[] data = obj.GetData();
                    if (data.Length == 0)
                    {
                        continue;
                    }

                    if ((index >= 0) && (index < pinList.Count))
                    {
                        ISchDataPin pin = pinList[index];
                        using (MemoryStream stream = new MemoryStream(data))
                        {
                            TPinItemMode positionMode;
                            int customMargin;
                            TRotationBy90 customRotationRelative;
                            TPinTextRotationAnchor customRotationAnchor;
                            TPinItemMode fontMode;
                            int customFontID;
                            uint customColor;
                            ReadPinTextDataFromStream(stream, out positionMode, out customMargin, out customRotationRelative, 
                                    out customRotationAnchor, out fontMode, out customFontID, out customColor);

                            // Mode is always set; the custom anchor, rotation and margin are
                            // applied only in custom mode.
                            pin.SetNamePositionMode(positionMode);
                            if (positionMode == TPinItemMode.eCustom)
                            {
                                pin.SetNameCustomRotationAnchor(customRotationAnchor);
                                pin.SetNameCustomRotationRelative(customRotationRelative);
                                pin.SetNameCustomPositionMargin(customMargin);
                            }

                            pin.SetNameFontMode(fontMode);
                            if (fontMode == TPinItemMode.eCustom)
                            {
                                pin.SetNameCustomFontID(customFontID);
                                pin.SetNameCustomColor(customColor);
                            }

                            // Reads the designator block from where the name block ended.
                            ReadPinTextDataFromStream(stream, out positionMode, out customMargin, out customRotationRelative,
                                    out customRotationAnchor, out fontMode, out customFontID, out customColor);

                            pin.SetDesignatorPositionMode(positionMode);
                            if (positionMode == TPinItemMode.eCustom)
                            {
                                pin.SetDesignatorCustomRotationAnchor(customRotationAnchor);
                                pin.SetDesignatorCustomRotationRelative(customRotationRelative);
                                pin.SetDesignatorCustomPositionMargin(customMargin);
                            }

                            pin.SetDesignatorFontMode(fontMode);
                            if (fontMode == TPinItemMode.eCustom)
                            {
                                pin.SetDesignatorCustomFontID(customFontID);
                                pin.SetDesignatorCustomColor(customColor);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each key found in the UTF-16 text overwrites the matching pin field; absent keys leave
        /// fields unchanged.
        /// </summary>
        void UpdatePinsWideText(List<ISchDataPin> pinList, List<SchDataEmbeddedObject> dataObjectList)
        {
            foreach (SchDataEmbeddedObject obj in dataObjectList)
            {
                int index = 0;
                if (int.TryParse(obj.GetName(), out index))
                {
                    if ((index >= 0) && (index < pinList.Count))
                    {
                        string value;
                        ReadStringFromDataObject(obj, Encoding.Unicode, out value);

                        ISchDataPin pin = pinList[index];
                        string result;
                        if (StrUtils.GetParameterValue(value, "Desc", true, out result))
                        {
                            pin.SetDescription(result);
                        }

                        if (StrUtils.GetParameterValue(value, "Desig", true, out result))
                        {
                            pin.SetDesignator(result);
                        }

                        if (StrUtils.GetParameterValue(value, "Name", true, out result))
                        {
                            pin.SetName(result);
                        }

                        if (StrUtils.GetParameterValue(value, "SwapId", true, out result))
                        {
                            pin.SetSwapIdPin(result);
                        }

                        if (StrUtils.GetParameterValue(value, "SwapIDPart", true, out result))
                        {
                            pin.SetSwapIdPartAndPartPin(result);
                        }

                        if (StrUtils.GetParameterValue(value, "DefValue", true, out result))
                        {
                            pin.SetDefaultValue(result);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A SymBol_LineWidth value that does not parse as an integer sets the width to 0.
        /// </summary>
        void UpdatePinsSymbolLineWidth(List<ISchDataPin> pinList, List<SchDataEmbeddedObject> dataObjectList)
        {
            foreach (SchDataEmbeddedObject obj in dataObjectList)
            {
                int index = 0;
                if (int.TryParse(obj.GetName(), out index))
                {
                    if ((index >= 0) && (index < pinList.Count))
                    {
                        string value;
                        ReadStringFromDataObject(obj, Encoding.Unicode, out value);
                        string result;
                        if (StrUtils.GetParameterValue(value, "SymBol_LineWidth", false, out result))
                        {
                            ISchDataPin pin = pinList[index];
                            int symbolLineWidth;
                            pin.SetSymbolLineWidth((TSize)(int.TryParse(result, out symbolLineWidth) ? symbolLineWidth : 0));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A PinPackageLength value that does not parse as an integer sets the length to 0.
        /// </summary>
        void UpdatePinPackageLengths(List<ISchDataPin> pinList, List<SchDataEmbeddedObject> dataObjectList)
        {
            foreach (SchDataEmbeddedObject obj in dataObjectList)
            {
                int index = 0;
                if (int.TryParse(obj.GetName(), out index))
                {
                    if ((index >= 0) && (index < pinList.Count))
                    {
                        string value;
                        ReadStringFromDataObject(obj, Encoding.Unicode, out value);
                        string result;
                        if (StrUtils.GetParameterValue(value, "PinPackageLength", false, out result))
                        {
                            ISchDataPin pin = pinList[index];
                            int packageLength;
                            pin.SetPinPackageLength(int.TryParse(result, out packageLength) ? packageLength : 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A PinPropagationDelay value that TryParseExponent rejects sets the delay to 0.
        /// </summary>
        void UpdatePinPropagationDelays(List<ISchDataPin> pinList, List<SchDataEmbeddedObject> dataObjectList)
        {
            foreach (SchDataEmbeddedObject obj in dataObjectList)
            {
                int index = 0;
                if (int.TryParse(obj.GetName(), out index))
                {
                    if ((index >= 0) && (index < pinList.Count))
                    {
                        string value;
                        ReadStringFromDataObject(obj, Encoding.Unicode, out value);
                        string result;
                        if (StrUtils.GetParameterValue(value, "PinPropagationDelay", false, out result))
                        {
                            ISchDataPin pin = pinList[index];
                            double propagationDelay;
                            if (!StrUtils.TryParseExponent(result, out propagationDelay))
                            {
                                propagationDelay = 0;
                            }

                            pin.SetPropagationDelay(propagationDelay);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Status text shown while records are loading, built from the file name without its
        /// directory.
        /// </summary>
        string GetStatusCommonString()
        {
            return "Loading " + Path.GetFileName(FileName) + " (Version 5.0)";
        }

        /// <summary>
        /// Status text shown while pin extension streams are applied.
        /// </summary>
        string GetStatusPinString()
        {
            return "Updating Pin Data " + Path.GetFileName(FileName) + " (Version 5.0)";
        }
    }
}
