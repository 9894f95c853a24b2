/*
 * Saves a schematic sheet in the version 5.0 format as three named streams, written in order:
 * "FileHeader" with the base objects, "Storage" with embedded image data, and "Additional" with
 * the remaining objects. Run first records the data format through the base class and resets label
 * font IDs to their unrotated form. It then fills the three warehouse lists, writes them, and
 * clears them in a finally block. Label font IDs are switched back to rotated only when the
 * preference asks for that. All three lists must be filled before any stream is written, because
 * JSON owner indices in the additional stream are offset by the base and storage counts.
 */
using Melnotro.Edp.Interfaces;
using Melnotro.Sch.DataModel.EngineObjects;
using Melnotro.Sch.DataModel.FileFormats;
using Melnotro.Sch.DataModel.Interfaces;
using Melnotro.Sch.DataModel.Iterator;
using Melnotro.Sch.DataModel.Objects;
using RT_Drawing;
using RT_SchDataModel;
using Rt_Schematic;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melnotro.Sch.DataModel.Preferences;

namespace Melnotro.Sch.DataModel.ImportExport
{
    public class SchDataExporterSheetV5 : SchDataImporterExporterBase
    {
        /// <summary>
        /// Objects written to the "FileHeader" stream. The shared utility fills this list,
        /// FillExtendedWarehouse scans it for images, and ClearBaseWarehouseAfterExport empties it
        /// after export.
        /// </summary>
        private readonly ISchDataObjectList baseWarehouse;
        /// <summary>
        /// Embedded image payloads for the "Storage" stream. Each distinct file name gets one
        /// entry, and each distinct non-zero orientation of that name gets one more.
        /// </summary>
        private readonly List<SchDataEmbeddedObject> extendedWarehouse;
        /// <summary>
        /// Objects written to the "Additional" stream, filled by the same utility call as the base
        /// list.
        /// </summary>
        private readonly ISchDataObjectList additionalWarehouse;

        /// <summary>
        /// The constructor only accepts an ISchDataSheet, so this cast of the base document does
        /// not come back null for instances built here.
        /// </summary>
        private ISchDataSheet Sheet
        {
            get { return Document as ISchDataSheet; }
        }

        public SchDataExporterSheetV5(ISchDataSheet sheet, string fileName, ISchDataSerializer serializer, IDataModelEventHandler eventHandler)
            : base(sheet, fileName, serializer, eventHandler)
        {
            baseWarehouse = new SchDataObjectList();
            extendedWarehouse = new List<SchDataEmbeddedObject>();
            additionalWarehouse = new SchDataObjectList();
        }

        public override void Run()
        {
            // Sets the document's data format from the serializer type and version 5.0 before
            // anything is written.
            base.Run();
            // Labels are serialized with unrotated font IDs. The outer finally still runs
            // FinalizeForSaving when filling or writing throws.
            InitializeForSaving();
            try
            {
                try
                {
                    FillBaseAndAdditionalWarehouses();
                    FillExtendedWarehouse();

                    // The streams are written in this order. WriteAdditionalWarehouse reads the
                    // counts of both other lists when it computes JSON owner indices.
                    WriteBaseWarehouse();
                    WriteExtendedWarehouse();
                    WriteAdditionalWarehouse();
                }
                finally
                {
                    // The lists are emptied even after a failure, so a later Run starts from empty
                    // lists.
                    ClearBaseWarehouse();
                    extendedWarehouse.Clear();
                    additionalWarehouse.Clear();
                }
            }
            finally
            {
                FinalizeForSaving();
            }
        }

        protected override TFileFormatVersion GetVersion()
        {
            // The base constructor calls this method before this class's constructor body runs, so
            // it must return a value without using this class's fields.
            return TFileFormatVersion.FileFormatVersion50;
        }

        private void InitializeForSaving()
        {
            UpdateAllFontIDs(false);
        }

        private void FinalizeForSaving()
        {
            // When the preference is off, labels keep the unrotated font IDs set by
            // InitializeForSaving.
            if(SchDataPreferences.Instance.GetDisplayStringsAsRotated())
            {
                UpdateAllFontIDs(true);
            }
        }

        private void FillBaseAndAdditionalWarehouses()
        {
            SchDataImporterExporterUtils.FillBaseAndAdditionalWarehouses(Sheet, EventHandler, baseWarehouse, additionalWarehouse);
        }

        private void FillExtendedWarehouse()
        {
            // Records the (file name, orientation) pairs already seen, so that repeated images are
            // embedded only once.
            var list = new List<Tuple<string, TRotationBy90>>();
            for(int i = baseWarehouse.Count(), j = 0; j < i; j++)
            {
                var imageObject = baseWarehouse.Get(j) as ISchDataImage;
                // Only images flagged for embedding contribute entries; linked images are skipped.
                if(imageObject != null && imageObject.GetEmbedImage())
                {
                    // The owner's before-export hook runs first, so the DataExists check below
                    // sees the image as it is after that hook.
                    UpdateEmbeddedImageBeforeExport(imageObject);
                    if (imageObject.DataExists())
                    {
                        // A null file name becomes the empty string, so all unnamed images share
                        // one embedding id.
                        var embeddingId = imageObject.GetFileName() ?? string.Empty;
                        // A null orientation matches any recorded orientation, so this checks only
                        // whether the name (case-insensitive) was seen. Example: "a.png" at 90
                        // adds "a.png" and its rotated entry. A later "A.PNG" at 0 adds nothing. A
                        // later "a.png" at 180 adds only a rotated entry.
                        if(!IsExistsEmbeddedImageId(embeddingId, null, list))
                        {
                            AddImageEmbeddedObjectToList(embeddingId, imageObject, extendedWarehouse);
                        }

                        if(imageObject.GetOrientation() != TRotationBy90.eRotate0 && !IsExistsEmbeddedImageId(embeddingId, imageObject.GetOrientation(), list))
                        {
                            // The rotated entry's name combines the file name and the orientation
                            // text in a fixed "FileName=…|Orientation=…" form.
                            var embeddingIdWithRotation = string.Format("FileName={0}|Orientation={1}", embeddingId, SchematicUtils.RotationBy90ToString(imageObject.GetOrientation()));
                            AddImageEmbeddedObjectToList(embeddingIdWithRotation, imageObject, extendedWarehouse);
                        }
                        // The pair is recorded even for eRotate0, so later images with the same
                        // name and orientation are recognized.
                        AddEmbeddedImageIdToList(embeddingId, imageObject.GetOrientation(), list);
                    }
                }
            }
        }

        private void WriteBaseWarehouse()
        {
            var totalCount = baseWarehouse.Count();

            // Progress is sized by the number of objects in this stream.
            InitializeStatus(GetStatusString(), totalCount);
            try
            {
                Serializer.StartStream(string.Empty, "FileHeader");

                Serializer.Export_Instruction((byte) SchDataInstruction.Record, "RECORD");
                Serializer.Export_String(GetHeader(), "HEADER");

                // Weight holds the object count. It is followed by a fixed minor version of 2 and
                // the sheet's unique id.
                Serializer.Export_LongInt(totalCount, "Weight");
                Serializer.Export_LongInt(2, "MinorVersion");
                Serializer.Export_String(Sheet.GetUniqueId(), "UniqueID");
                for(int i = 0; i < totalCount; i++)
                {
                    var obj = baseWarehouse.Get(i);
                    var number = SchDataUtils.GetBinaryCodeForObject(obj);
                    // Codes above 255 do not fit in the one-byte RECORD instruction. They are
                    // written as a BinaryCodeEx marker followed by the full code under "RECORDEX".
                    if(number > 255)
                    {
                        Serializer.Export_Instruction((byte) SchDataInstruction.BinaryCodeEx, "RECORD");
                        Serializer.Export_InstructionEx(number, "RECORDEX");
                    }
                    else
                    {
                        Serializer.Export_Instruction((byte) number, "RECORD");
                    }
                    // The owner index shift is applied before the object is exported, so the
                    // shifted value is the one written.
                    UpdateBaseWarehouseOwnerIndex(obj);
                    FileFormat.ExportToFile(Serializer, obj);
                    UpdateStatus();
                }
                Serializer.EndStream();
            }
            finally
            {
                FinalizeStatus();
            }
        }

        private void WriteExtendedWarehouse()
        {
            var totalCount = extendedWarehouse.Count;

            InitializeStatus(GetStatusString(), totalCount);
            try
            {
                // The serializer's line-breaking setting is saved here and restored in the finally
                // block below, so only this stream's image data is written with long-line breaking
                // on.
                bool state = Serializer.GetBreakLongLines();
                try
                {
                    Serializer.SetBreakLongLines(true);
                    Serializer.StartStream(string.Empty, "Storage");

                    Serializer.Export_Instruction((byte) SchDataInstruction.Record, "RECORD");

                    const string header = "Icon storage";
                    Serializer.Export_String(header, "HEADER");

                    Serializer.Export_LongInt(totalCount, "Weight");

                    for(int i = 0; i < totalCount; i++)
                    {
                        try
                        {
                            var embeddedObject = extendedWarehouse[i];

                            // Each embedded entry is preceded by an EmbeddedData instruction
                            // tagged "BINARY".
                            Serializer.Export_Instruction((byte) SchDataInstruction.EmbeddedData, "BINARY");
                            embeddedObject.ExportToFile(Serializer);
                        }
                        finally
                        {
                            // Progress advances even when exporting one entry throws.
                            UpdateStatus();
                        }
                    }

                    // A NoInstruction record marks the end of the embedded entries. The other two
                    // streams carry no such terminator after their objects.
                    Serializer.Export_Instruction((byte) SchDataInstruction.NoInstruction, "RECORD");
                    // Don't forget to close the icon storage stream.
                    Serializer.EndStream();
                }
                finally
                {
                    Serializer.SetBreakLongLines(state);
                }
            }
            finally
            {
                FinalizeStatus();
            }
        }

        private void WriteAdditionalWarehouse()
        {
            var totalCount = additionalWarehouse.Count();

            InitializeStatus(GetStatusString(), totalCount);
            try
            {
                // Same layout as "FileHeader", except that the minor version and unique id are not
                // written.
                Serializer.StartStream(string.Empty, "Additional");


                Serializer.Export_Instruction((byte) SchDataInstruction.Record, "RECORD");
                Serializer.Export_String(GetHeader(), "HEADER");

                Serializer.Export_LongInt(totalCount, "Weight");
                for(int i = 0; i < totalCount; i++)
                {
                    var obj = additionalWarehouse.Get(i);
                    var number = SchDataUtils.GetBinaryCodeForObject(obj);
                    if (number > 255)
                    {
                        Serializer.Export_Instruction((byte) SchDataInstruction.BinaryCodeEx, "RECORD");
                        Serializer.Export_InstructionEx(number, "RECORDEX");
                    }
                    else
                    {
                        Serializer.Export_Instruction((byte) number, "RECORD");
                    }
                    // For JSON, this shifts owner indices of objects whose owner sits in the
                    // additional list; see UpdateAdditionalWarehouseOwnerIndex.
                    UpdateAdditionalWarehouseOwnerIndex(obj);
                    FileFormat.ExportToFile(Serializer, obj);
                    UpdateStatus();
                }
                Serializer.EndStream();
            }
            finally
            {
                FinalizeStatus();
            }
        }

        private string GetHeader()
        {
            // The header text depends on the serializer type. Any other type throws
            // ApplicationException, first reached in WriteBaseWarehouse after its stream has been
            // started.
            switch (Serializer.GetSerializerType())
            {
                case TSerializerType.stBinary:
                    return "Cylelor for Windows - Schematic Capture Binary File Version 5.0";
                case TSerializerType.stAscii:
                    return "Cylelor for Windows - Schematic Capture Ascii File Version 5.0";
                case TSerializerType.stJson:
                    return "Melnotro Designer - Schematic Capture Json File Version 5.0";
                default:
                    throw new ApplicationException("Serializer type " + Serializer.GetSerializerType() + " is not supported");
            }
        }

        private void UpdateBaseWarehouseOwnerIndex(ISchDataObject obj)
        {
            // Only JSON output shifts owner indices, by one. Binary and ASCII output keep the
            // stored value.
            if (Serializer.GetSerializerType() == TSerializerType.stJson)
            {
                obj.SetOwnerIndexForSave(obj.GetOwnerIndexForSave() + 1);
            }
        }

        private void UpdateAdditionalWarehouseOwnerIndex(ISchDataObject obj)
        {
            // Every additional object first gets the +1 shift. If its owner is in the additional
            // list, it is also offset past the base and storage entries plus two. Example: with 10
            // base objects, 3 storage entries and owner index 4, the result is 4 + 1 + 10 + 3 + 2
            // = 20.
            if (Serializer.GetSerializerType() == TSerializerType.stJson)
            {
                UpdateBaseWarehouseOwnerIndex(obj);
                if(obj.GetOwnerIndexForSaveAdditionalList())
                {
                    obj.SetOwnerIndexForSave(obj.GetOwnerIndexForSave() + baseWarehouse.Count() + extendedWarehouse.Count + 2);
                }
            }
        }

        private void UpdateAllFontIDs(bool displayAsRotated)
        {
            // Walks the sheet's objects at eLookIn depth, restricted to the spatial object set.
            // Only objects that are labels are changed.
            var iterator = new SchDataIterator(Sheet);
            iterator.SetDepth(TLookupDepth.eLookIn);
            iterator.AddObjectIdFilter(SchDataConsts.SpatialObjectSet);
            foreach(var obj in iterator)
            {
                var label = obj as ISchDataLabel;
                if(label != null)
                {
                    label.UpdateFontIDFromOrientation(displayAsRotated);
                }
            }
        }

        private void ClearBaseWarehouse()
        {
            SchDataImporterExporterUtils.ClearBaseWarehouseAfterExport(baseWarehouse);
        }

        #region Embedded images

        private void UpdateEmbeddedImageBeforeExport(ISchDataImage imageObject)
        {
            // The hook runs only when the image's owner is a SchImage; otherwise nothing happens.
            var image = imageObject.GetOwner() as SchImage;
            if(image == null)
            {
                return;
            }
            image.HandleBeforeExportEvent(TFileFormatVersion.FileFormatVersion50);
        }

        private void AddImageEmbeddedObjectToList(string name, ISchDataImage image, List<SchDataEmbeddedObject> list)
        {
            var embeddedObject = new SchDataEmbeddedObject();
            embeddedObject.SetName(name);
            // The payload is taken through the image's data-provider interface and stored in a new
            // embedded object under the given name.
            embeddedObject.SetData((image as ISchDataDataProvider).GetData());
            list.Add(embeddedObject);
        }

        private bool IsExistsEmbeddedImageId(string fileName, TRotationBy90? orientation, List<Tuple<string, TRotationBy90>> list)
        {
            // Names match case-insensitively. With an orientation given, the recorded orientation
            // must also be equal; without one, any orientation matches.
            return list.FirstOrDefault(i =>
            {
                if (String.Equals(i.Item1, fileName, StringComparison.OrdinalIgnoreCase))
                {
                    if (orientation.HasValue)
                    {
                        return i.Item2 == orientation;
                    }
                    return true;
                }
                return false;
            }) != null;
        }

        private void AddEmbeddedImageIdToList(string fileName, TRotationBy90 orientation, List<Tuple<string, TRotationBy90>> list)
        {
            // Keeps the seen list free of duplicate (name, orientation) pairs.
            if (IsExistsEmbeddedImageId(fileName, orientation, list))
            {
                return;
            }
            var tuple = new Tuple<string, TRotationBy90>(fileName, orientation);
            list.Add(tuple);
        }

        #endregion

        private string GetStatusString()
        {
            // Only the file name without its directory appears in the status text.
            return "Saving " + Path.GetFileName(FileName) + " (Version 5.0)";
        }
    }
}
