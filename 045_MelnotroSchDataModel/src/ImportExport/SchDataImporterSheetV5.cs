/*
 * Reads a version 5 schematic sheet from a serializer in three sections: a required "FileHeader"
 * stream of base objects, an optional "Storage" stream of embedded binary data, and an optional
 * "Additional" stream of extra objects. Each section is read into its own list and then
 * post-processed. Reading the base list first matters because embedded data is matched against
 * images in it, and the owner indices of additional objects are shifted using the sizes of the
 * base and embedded lists. When an event handler is set, it receives an after-import-document
 * event with the document and both object lists. All three lists are emptied when the import ends,
 * even if it fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RT_SchDataModel;
using Melnotro.Edp.Interfaces;
using Melnotro.Sch.DataModel.Interfaces;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Events;
using Melnotro.Sch.DataModel.Types;
using Melnotro.Sch.DataModel.FileFormats;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.ImportExport
{
    /// <summary>
    /// Represents importer of sheet
    /// </summary>
    public class SchDataImporterSheetV5 : SchDataImporterExporterBase
    {
        /// <summary>
        /// Objects from the "FileHeader" stream, in record order. A record that yields no object or
        /// is flagged ignore-on-load still takes a null slot, so later entries keep their
        /// positions.
        /// </summary>
        private readonly ISchDataObjectList baseWarehouse;
        /// <summary>
        /// Embedded data blocks read from the "Storage" stream. Each one is matched to images in
        /// the base list by name.
        /// </summary>
        private readonly List<SchDataEmbeddedObject> extendedWarehouse;
        /// <summary>
        /// Objects from the "Additional" stream. Null slots stand for records that produced no
        /// object or whose owner could not be resolved.
        /// </summary>
        private readonly ISchDataObjectList additionalWarehouse;
        private readonly ISchDataSheet sheet;
        /// <summary>
        /// Object ids whose records are skipped in both object streams. A skipped record adds no
        /// list slot and does not advance the status count.
        /// </summary>
        private readonly int[] ignoredObjects = { 221, 223, 222, 220, 240, 241 };

        /// <summary>
        /// The lists start empty and are filled only by Run. The sheet also becomes the target of
        /// records with object id 31.
        /// </summary>
        public SchDataImporterSheetV5(ISchDataSheet sheet, string fileName, ISchDataSerializer serializer, IDataModelEventHandler eventHandler)
            : base(sheet, fileName, serializer, eventHandler)
        {
            this.sheet = sheet;
            baseWarehouse = new SchDataObjectList();
            extendedWarehouse = new List<SchDataEmbeddedObject>();
            additionalWarehouse = new SchDataObjectList();
        }

        /// <summary>
        /// The try/finally makes sure the three lists are cleared even when reading or the
        /// after-import event throws. MoveSpecialObjectsToTop runs only if the whole import
        /// succeeded.
        /// </summary>
        public override void Run()
        {
            // The base Run executes before any stream is read.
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
                baseWarehouse.Clear();
                extendedWarehouse.Clear();
                additionalWarehouse.Clear();
            }

            sheet.MoveSpecialObjectsToTop();
        }

        protected override TFileFormatVersion GetVersion()
        {
            return TFileFormatVersion.efvSchV5;
        }

        private void ImportBaseWarehouse()
        {
            ReadBaseWarehouse();
            ProcessImportedBaseWarehouse();
        }

        private void ImportExtendedWarehouse()
        {
            ReadExtendedWarehouse();
            ProcessImportedExtendedWarehouse();
        }

        private void ImportAdditionalWarehouse()
        {
            ReadAdditionalWareHouse();
            ProcessImportedAdditionalWareHouse();
        }

        /// <summary>
        /// The header gives a record count ("Weight"), the document minor version and an optional
        /// unique id, then that many object records follow. The sheet keeps its current unique id
        /// when the stored one is null or empty.
        /// </summary>
        private void ReadBaseWarehouse()
        {
            Serializer.StartStream(string.Empty, "FileHeader");
            byte recordType = byte.MinValue;
            Serializer.Import_Instruction(ref recordType, "RECORD");
            string headerText = string.Empty;
            Serializer.Import_String(ref headerText, "HEADER");
            int weight = 0;
            Serializer.Import_LongInt(ref weight, "Weight");
            int minorVersionNumber = 0;
            Serializer.Import_LongInt(ref minorVersionNumber, "MinorVersion");
            sheet.SetMinorVersion(minorVersionNumber);
            string uniqueID = string.Empty;
            Serializer.Import_String(ref uniqueID, "UniqueID");
            if (!string.IsNullOrEmpty(uniqueID))
            {
                sheet.SetUniqueId(uniqueID);
            }

            // Status progress is measured against the record count. Each record that is not
            // skipped advances it by one, and the finally block ends the status even if a record
            // fails to import.
            InitializeStatus(GetStatusString(), weight);

            try
            {
                for (int counter = 0; counter < weight; counter++)
                {
                    int objectId = 0;
                    Serializer.Import_Instruction(ref recordType, "RECORD");
                    // Record type 254 means the real object id follows as an extended instruction.
                    // Any other record type is itself the object id.
                    if (recordType == 254)
                    {
                        Serializer.Import_InstructionEx(ref objectId, "RECORDEX");
                    }
                    else
                    {
                        objectId = recordType;
                    }

                    if (ignoredObjects.Contains(objectId))
                    {
                        continue;
                    }

                    ISchDataObject importedObject;
                    // Object id 31 imports its data into the sheet itself, so the sheet ends up as
                    // an entry in the base list.
                    if (objectId != 31)
                    {
                        importedObject = FileFormatUtils.CreateObjectByBinaryCode(objectId, SchDataUtils.GetUnitSystem(sheet));
                    }
                    else
                    {
                        ISchDataObject sheetObject = sheet;
                        importedObject = sheetObject;
                    }

                    if (importedObject != null)
                    {
                        FileFormat.ImportFromFile(Serializer, importedObject);
                        // An object flagged ignore-on-load is dropped after its data is read, but
                        // it keeps a null slot.
                        if (importedObject.GetIgnoreOnLoad())
                        {
                            baseWarehouse.Add(null);
                        }
                        else
                        {
                            // Owner indices are adjusted before the object can be replaced by
                            // UpdateObjectAfterImport. CreateCrossSheetConnectorFromPower copies
                            // the adjusted index into the replacement.
                            UpdateBaseWarehouseOwnerIndex(importedObject);
                            importedObject = UpdateObjectAfterImport(importedObject);
                            baseWarehouse.Add(importedObject);
                            // UpdateOwner is given the base list, so the object's owner is
                            // resolved among the base objects read so far.
                            importedObject.UpdateOwner(baseWarehouse);
                        }
                    }
                    else
                    {
                        baseWarehouse.Add(null);
                    }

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
        /// The "Storage" stream is optional. If it cannot be started, the list of embedded objects
        /// stays empty. Only records of type 208 produce an embedded object, but every record
        /// advances the status.
        /// </summary>
        private void ReadExtendedWarehouse()
        {
            try
            {
                Serializer.StartStream(string.Empty, "Storage");
            }
            catch
            {
                return;
            }

            byte recordType = byte.MinValue;
            Serializer.Import_Instruction(ref recordType, "RECORD");
            string headerText = string.Empty;
            Serializer.Import_String(ref headerText, "HEADER");
            int weight = 0;
            Serializer.Import_LongInt(ref weight, "Weight");

            InitializeStatus(GetStatusString(), weight);

            try
            {
                for (int counter = 0; counter < weight; counter++)
                {
                    Serializer.Import_Instruction(ref recordType, "BINARY");
                    if (recordType == 208)
                    {
                        SchDataEmbeddedObject embeddedObject = new SchDataEmbeddedObject();
                        embeddedObject.ImportFromFile(Serializer);
                        extendedWarehouse.Add(embeddedObject);
                    }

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
        /// Same record format as the base stream. The owner of each object is resolved against
        /// either the additional list or the base list, depending on the object's own flag. This
        /// method has to run after the base and "Storage" streams are read, because the owner index
        /// adjustment uses both of their counts.
        /// </summary>
        private void ReadAdditionalWareHouse()
        {
            try
            {
                // The "Additional" stream is optional. If starting it fails, the serializer's
                // stream is ended and nothing is read.
                Serializer.StartStream(string.Empty, "Additional");
            }
            catch
            {
                Serializer.EndStream();
                return;
            }

            byte recordType = byte.MinValue;
            Serializer.Import_Instruction(ref recordType, "RECORD");
            string headerText = string.Empty;
            Serializer.Import_String(ref headerText, "HEADER");
            int weight = 0;
            Serializer.Import_LongInt(ref weight, "Weight");

            InitializeStatus(GetStatusString(), weight);

            try
            {
                for (int counter = 0; counter < weight; counter++)
                {
                    int objectId = 0;
                    Serializer.Import_Instruction(ref recordType, "RECORD");
                    if (recordType == 254)
                    {
                        Serializer.Import_InstructionEx(ref objectId, "RECORDEX");
                    }
                    else
                    {
                        objectId = recordType;
                    }

                    if (ignoredObjects.Contains(objectId))
                    {
                        continue;
                    }

                    // Object id 31 adds the sheet itself to the additional list instead of
                    // importing a new object.
                    if (objectId != 31)
                    {
                        ISchDataObject importedObject = FileFormatUtils.CreateObjectByBinaryCode(objectId, SchDataUtils.GetUnitSystem(sheet));
                        if (importedObject != null)
                        {
                            FileFormat.ImportFromFile(Serializer, importedObject);
                            if (importedObject.GetIgnoreOnLoad())
                            {
                                additionalWarehouse.Add(null);
                            }
                            else
                            {
                                UpdateAdditionalWarehouseOwnerIndex(importedObject);
                                importedObject = UpdateObjectAfterImport(importedObject);
                                // Objects flagged as owned by an entry in the additional list look
                                // up their owner there. All other objects look it up in the base
                                // list.
                                ISchDataObjectList itemList = importedObject.GetOwnerIndexForSaveAdditionalList() ? additionalWarehouse : baseWarehouse;
                                importedObject.UpdateOwner(itemList);
                                // An object whose owner container is still null after UpdateOwner
                                // is not kept. It leaves a null slot instead.
                                if (importedObject.GetOwnerContainer() == null)
                                {
                                    additionalWarehouse.Add(null);
                                }
                                else
                                {
                                    additionalWarehouse.Add(importedObject);
                                }
                            }
                        }
                        else
                        {
                            additionalWarehouse.Add(null);
                        }
                    }
                    else
                    {
                        additionalWarehouse.Add(sheet);
                    }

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
        /// This adjustment only applies to library serializers, where the stored owner index is one
        /// higher than the position used here. Other serializer types leave it unchanged.
        /// </summary>
        private void UpdateBaseWarehouseOwnerIndex(ISchDataObject obj)
        {
            if (Serializer.GetSerializerType() == TSerializerType.efsLib)
            {
                obj.SetOwnerIndexForSave(obj.GetOwnerIndexForSave() - 1);
            }
        }

        /// <summary>
        /// For library serializers, an index that points into the additional list is also shifted
        /// past the base and embedded entries plus two. For example, with 10 base objects, 3
        /// embedded objects and a stored index of 20, the index becomes 19 and then 19 - 10 - 3 - 2
        /// = 4.
        /// </summary>
        private void UpdateAdditionalWarehouseOwnerIndex(ISchDataObject obj)
        {
            if (Serializer.GetSerializerType() == TSerializerType.efsLib)
            {
                UpdateBaseWarehouseOwnerIndex(obj);
                if (obj.GetOwnerIndexForSaveAdditionalList())
                {
                    obj.SetOwnerIndexForSave(obj.GetOwnerIndexForSave() - baseWarehouse.Count() - extendedWarehouse.Count - 2);
                }
            }
        }

        /// <summary>
        /// Objects can be replaced before they are stored. A power object flagged as a cross-sheet
        /// connector becomes a new cross-sheet connector. A component with more than two parts is
        /// wrapped in a multi-component, so a part count of 3 is wrapped and a part count of 2 is
        /// kept as is. Anything else is returned unchanged.
        /// </summary>
        private ISchDataObject UpdateObjectAfterImport(ISchDataObject obj)
        {
            ISchDataPower power = obj as ISchDataPower;
            if (power != null && power.GetIsCrossSheetConnector())
            {
                return CreateCrossSheetConnectorFromPower(power);
            }

            SchDataComponent component = obj as SchDataComponent;
            if (component != null && component.GetPartCount() > 2)
            {
                return new SchDataMultiComponent(component);
            }

            return obj;
        }

        /// <summary>
        /// This step runs only when an event handler is set. The base list is passed to the helper
        /// before the event is built, and the handler then gets the document and both lists.
        /// </summary>
        private void UpdateDocumentAfterImport()
        {
            if (EventHandler != null)
            {
                ClearBaseWarehouse();
                SchDataAfterImportDocumentEvent afterImportDocumentEvent = new SchDataAfterImportDocumentEvent(Document, baseWarehouse, additionalWarehouse);
                EventHandler.HandleEvent((int)TSchDataModelEvents.sm_AfterImportDocument, afterImportDocumentEvent);
            }
        }

        /// <summary>
        /// Null slots are skipped. Components are validated. Their primitives' accessibility is
        /// updated only when the serializer is not BOC. Templates are made inaccessible.
        /// </summary>
        private void ProcessImportedBaseWarehouse()
        {
            int warehouseCount = baseWarehouse.Count();
            for (int index = 0; index < warehouseCount; index++)
            {
                ISchDataObject dataObject = baseWarehouse.Get(index);
                if (dataObject == null)
                {
                    continue;
                }

                TObjectId objectId = dataObject.GetObjectID();
                switch (objectId)
                {
                    case TObjectId.eSchComponent:
                        ISchDataComponent component = dataObject as ISchDataComponent;
                        if (component == null)
                        {
                            break;
                        }

                        component.ValidateImplementationsCurrentState();
                        if (Serializer.GetIsBOC())
                        {
                            break;
                        }

                        component.UpdatePrimitivesAccessibility();
                        break;

                    case TObjectId.eTemplate:
                        ISchDataTemplate template = dataObject as ISchDataTemplate;
                        if (template == null)
                        {
                            break;
                        }

                        template.SetIsAccessible(false);
                        break;

                    // For objects with the parameter id that are also containers, "ClassName"
                    // becomes editable. "DifferentialPair" becomes editable, hidden and shown
                    // without its name. Either parameter may be missing.
                    case TObjectId.eParameter:
                        ISchDataContainer container = dataObject as ISchDataContainer;
                        if (container != null)
                        {
                            ISchDataParameter parameter = container.GetParameterByName("ClassName");
                            if (parameter != null)
                            {
                                parameter.SetReadOnlyState(TParameter_ReadOnlyState.ps_Editable);
                            }

                            parameter = container.GetParameterByName("DifferentialPair");
                            if (parameter != null)
                            {
                                parameter.SetShowName(false);
                                parameter.SetIsHidden(true);
                                parameter.SetReadOnlyState(TParameter_ReadOnlyState.ps_Editable);
                            }
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Each embedded block is compared with every image in the base list, so the cost grows
        /// with the product of the two counts. Every matching image receives the data, not only the
        /// first one.
        /// </summary>
        private void ProcessImportedExtendedWarehouse()
        {
            int warehouseCount = extendedWarehouse.Count;
            for (int index = 0; index < warehouseCount; index++)
            {
                SchDataEmbeddedObject embeddedObject = extendedWarehouse[index];
                string name = embeddedObject.GetName();
                int objectCount = baseWarehouse.Count();
                for (int subindex = 0; subindex < objectCount; subindex++)
                {
                    ISchDataImage image = baseWarehouse.Get(subindex) as ISchDataImage;
                    if (image == null)
                    {
                        continue;
                    }

                    string imageName = image.GetFileName();
                    string nameWithOrientation = $"FileName={imageName}|Orientation={SchematicUtils.RotationBy90ToString(image.GetOrientation())}";
                    // A match is a case-insensitive equality with
                    // "FileName=<name>|Orientation=<orientation>". A plain file name also matches,
                    // but only for an image that has no data yet. An image that already has data
                    // can therefore only be overwritten through the name that includes its
                    // orientation.
                    if (string.Equals(name, nameWithOrientation, StringComparison.OrdinalIgnoreCase) ||
                        (string.Equals(name, imageName, StringComparison.OrdinalIgnoreCase) && !image.DataExists()))
                    {
                        ((ISchDataDataProvider)image).SetData(embeddedObject.GetData());
                    }
                }
            }
        }

        /// <summary>
        /// Objects are moved to their saved position within their owner container. Entries are
        /// skipped if they are null, have a saved index of -1, or are owned through the additional
        /// list.
        /// </summary>
        private void ProcessImportedAdditionalWareHouse()
        {
            int warehouseCount = additionalWarehouse.Count();
            for (int index = 0; index < warehouseCount; index++)
            {
                ISchDataObject dataObject = additionalWarehouse.Get(index);
                if (dataObject == null || dataObject.GetIndexInSheetForSave() == -1 || dataObject.GetOwnerIndexForSaveAdditionalList())
                {
                    continue;
                }

                ISchDataContainer container = dataObject.GetOwnerContainer() as ISchDataContainer;
                if (container != null)
                {
                    container.MoveObjectToIndex(dataObject, dataObject.GetIndexInSheetForSave());
                }
            }
        }

        /// <summary>
        /// The new connector has a null owner and takes the power object's owner and sheet indices,
        /// id, location, appearance, text and style. The replacement is then stored in place of the
        /// power object.
        /// </summary>
        private ISchDataCrossSheetConnector CreateCrossSheetConnectorFromPower(ISchDataPower power)
        {
            SchDataCrossSheetConnector crossSheetConnector = new SchDataCrossSheetConnector(null, TObjectId.eCrossSheetConnector);
            crossSheetConnector.SetIsAccessible(power.GetIsAccessible());
            crossSheetConnector.SetOwnerIndexForSaveAdditionalList(power.GetOwnerIndexForSaveAdditionalList());
            crossSheetConnector.SetOwnerIndexForSave(power.GetOwnerIndexForSave());
            crossSheetConnector.SetIndexInSheetForSave(power.GetIndexInSheetForSave());
            crossSheetConnector.SetUniqueId(power.GetUniqueId());
            crossSheetConnector.SetLocation(power.GetLocation());
            crossSheetConnector.SetOwnerPartId(power.GetOwnerPartId());
            crossSheetConnector.SetGraphicallyLocked(power.GetGraphicallyLocked());
            crossSheetConnector.SetOwnerPartDisplayMode(power.GetOwnerPartDisplayMode());
            crossSheetConnector.SetSelectionMemoryFlags(power.GetSelectionMemoryFlags());
            crossSheetConnector.SetUnionIndex(power.GetUnionIndex());
            crossSheetConnector.SetColor(power.GetColor());
            crossSheetConnector.SetAreaColor(power.GetAreaColor());
            crossSheetConnector.SetFontID(power.GetFontID());
            crossSheetConnector.SetFormulaText(power.GetFormulaText());
            crossSheetConnector.SetJustification(power.GetJustification());
            crossSheetConnector.SetIsMirrored(power.GetIsMirrored());
            crossSheetConnector.SetOrientation(power.GetOrientation());
            crossSheetConnector.SetText(power.GetText());
            crossSheetConnector.SetUrl(power.GetUrl());
            crossSheetConnector.SetShowNetName(power.GetShowNetName());
            crossSheetConnector.SetStyle(power.GetStyle());
            return crossSheetConnector;
        }

        private void ClearBaseWarehouse()
        {
            SchDataImporterExporterUtils.ClearBaseWarehouseAfterImport(baseWarehouse, null);
        }

        /// <summary>
        /// The status text is the bare file name of FileName, without its directory, followed by
        /// the version label.
        /// </summary>
        private string GetStatusString()
        {
            return "Loading " + Path.GetFileName(FileName) + " (Version 5.0)";
        }
    }
}
