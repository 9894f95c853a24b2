/*
 * Pin table for one component. Its fields have a fixed order, and its records are indexed both by
 * position and by pin name. Three group managers (buses, net-name pairs, pin pairs) are kept in
 * step with the records. Values are read and written through a DataTranslator, chosen by
 * PinReportFileKind and created on first use. Adding or removing a record, or writing its net-name
 * field, updates group membership at once. Between BeginDataUpdate and EndDataUpdate these updates
 * are skipped, and EndDataUpdate then rebuilds all groups together. The pin report path is stored
 * relative to the owning document's file where possible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FPGA.PinMapper.DataTranslators;
using FPGA.PinMapper.Helpers;
using FPGA.PinMapper.PinInfoDataStorage.Groups.Buses;
using FPGA.PinMapper.PinInfoDataStorage.Groups.DifferentialPairs;
using Rt_PinInfo.Interfaces;

namespace FPGA.PinMapper.PinInfoDataStorage
{
    public class PinTable : BaseDataObject, IContainer<PinTableRecord>
    {
        private readonly List<PinTableField> fields = new List<PinTableField>();
        private readonly List<PinTableRecord> records = new List<PinTableRecord>();
        /// <summary>
        /// Must hold the same records as the list; AddRecord and RemoveRecord update both together.
        /// Keys use the default ordinal comparer, so pin names that differ only in case are
        /// distinct.
        /// </summary>
        private readonly Dictionary<string, PinTableRecord> pinNameIndex = new Dictionary<string, PinTableRecord>();
        /// <summary>
        /// Created on first use and seeded from the highest record id present at that moment.
        /// </summary>
        private IdGenerator recordIdGenerator;
        /// <summary>
        /// While true, group updates are skipped until EndDataUpdate.
        /// </summary>
        private bool dataUpdating;

        private readonly BusManager busManager;
        private readonly NetDiffPairManager netDiffPairManager;
        private readonly PinDiffPairManager pinDiffPairManager;
        private TPinReportFileKind pinReportFileKind;
        private DataTranslator dataTranslator;

        public PinTable(IEnumerable<string> fieldNames)
        {
            CreateFields(fieldNames);

            // Created after the fields; each manager reads records and the DataTranslator back
            // through this table.
            busManager = new BusManager(this);
            netDiffPairManager = new NetDiffPairManager(this);
            pinDiffPairManager = new PinDiffPairManager(this);
        }

        public ComponentInfo ComponentInfo { get; set; }

        public IEnumerable<PinTableField> Fields => fields;

        private void CreateFields(IEnumerable<string> fieldNames)
        {
            foreach (var fieldName in fieldNames)
            {
                // Each field's index is its position in the given order, so names Pin and Net get
                // indexes 0 and 1.
                var field = new PinTableField(fieldName, fields.Count);
                fields.Add(field);
            }
        }

        public int FieldCount => fields.Count;

        public PinTableField GetField(int fieldIndex)
        {
            return fields[fieldIndex];
        }

        public PinTableField GetField(string fieldName)
        {
            // Returns the first field whose name matches by SameText, or null if none matches.
            return fields.FirstOrDefault(f => f.FieldName.SameText(fieldName));
        }

        public PinTableField GetField(TPinReportFileFieldKind fieldKind)
        {
            var fieldName = DataTranslator.GetFieldName(fieldKind);
            // A kind that the translator maps to no field name yields null without any lookup.
            return string.IsNullOrEmpty(fieldName) ? null : GetField(fieldName);
        }

        public PinTableField PinNameField => GetField(DataTranslator.PinNameFieldName);

        private IdGenerator RecordIdGenerator
        {
            get
            {
                if (recordIdGenerator == null)
                {
                    // Seeds from the highest existing id, or 0 for an empty table, so generated
                    // ids come after every id loaded before first use. With ids 3, 7 and 5, the
                    // next id is 8.
                    var maxId = Records.Select(r => r.Id).DefaultIfEmpty(0).Max();
                    recordIdGenerator = new IdGenerator(maxId);
                }
                return recordIdGenerator;
            }
        }
        int IContainer<PinTableRecord>.GenId()
        {
            return RecordIdGenerator.GenId();
        }

        public IEnumerable<PinTableRecord> Records => records;
        public int RecordCount => records.Count;

        public PinTableRecord GetRecord(int index)
        {
            return records[index];
        }

        public bool ContainsPin(string pinName)
        {
            return pinNameIndex.ContainsKey(pinName);
        }

        public PinTableRecord AddRecord(string pinName)
        {
            // GenId is implemented explicitly, so it is reached through this cast.
            var record = new PinTableRecord(((IContainer<PinTableRecord>)this).GenId(), this, pinName);
            AddRecord(record);
            return record;
        }

        public void AddRecord(PinTableRecord record)
        {
            var pinName = record.PinName;

            // A duplicate pin name is reported to the user and the record is dropped without an
            // exception; its Index is left as it was.
            if (ContainsPin(pinName))
            {
                Infrastructure.Messages.ShowError("Pin with the same name is already exists: " + pinName + ".\nPinName FieldName: " + DataTranslator.PinNameFieldName + ".");
                return;
            }

            // Index equals the record's position at append time, so the fourth record gets 3.
            record.Index = records.Count;
            records.Add(record);
            pinNameIndex.Add(pinName, record);

            // Runs after the record is in the list, because the pair managers scan Records for
            // partners.
            AddToGroups(record);
        }
        
        public void RemoveRecord(int index)
        {
            var record = records[index];
            
            // Group removal comes first, while the record is still in the table.
            RemoveFromGroups(record);

            pinNameIndex.Remove(record.PinName);
            records.RemoveAt(index);
            
            // Later records shift down one place, so their Index values are renumbered. Removing
            // index 1 of four records turns the old 2 and 3 into 1 and 2.
            for (int i = index; i < records.Count; i++)
            {
                records[i].Index = i;
            }
        }
        
        public PinTableRecord FindRecordByPinName(string pinName)
        {
            // Null when no record has exactly that pin name.
            return pinNameIndex.TryGetValue(pinName, out var record) ? record : null;
        }

        public void BeginDataUpdate()
        {
            // Calls do not nest: a single EndDataUpdate ends the batch, however many Begin calls
            // came before it.
            dataUpdating = true;            
        }

        public void EndDataUpdate()
        {
            // Cleared first because RefreshGroups does nothing while the flag is set.
            dataUpdating = false;

            RefreshGroups();
        }
        
        private void RefreshGroups()
        {
            if (dataUpdating)
            {
                return;
            }
            
            // Net pairs are rebuilt after buses, so a record in both gets the pair's normalized
            // name, which is written last.
            busManager.FullRefresh();
            netDiffPairManager.FullRefresh();
            pinDiffPairManager.FullRefresh();
        }

        private void AddToGroups(PinTableRecord record)
        {
            if (dataUpdating)
            {
                return;
            }

            // Same order as the full refresh: a net pair's normalized name overwrites a bus name
            // set just before it.
            busManager.Add(record);
            netDiffPairManager.Add(record);
            pinDiffPairManager.Add(record);
        }

        private void RemoveFromGroups(PinTableRecord record)
        {
            if (dataUpdating)
            {
                return;
            }

            busManager.Remove(record);
            netDiffPairManager.Remove(record);
            pinDiffPairManager.Remove(record);
        }

        private void UpdateGroupMembership(PinTableRecord record)
        {
            if (dataUpdating)
            {
                return;
            }

            // Each manager removes and then re-adds the record so membership follows its new net
            // name.
            busManager.UpdateMembership(record);
            netDiffPairManager.UpdateMembership(record);
            pinDiffPairManager.UpdateMembership(record);
        }

        public string PinReportFileName { get; set; }

        public string GetAbsolutePinReportFileName()
        {
            // Empty stays empty and absolute paths are returned as they are. A relative name is
            // resolved against the document's file name, which is null when no component, document
            // or provider is attached.
            if (string.IsNullOrEmpty(PinReportFileName))
            {
                return PinReportFileName;
            }

            if (PathHelper.IsAbsolutePath(PinReportFileName))
            {
                return PinReportFileName;
            }
            
            return PathHelper.GetAbsolutePath(ComponentInfo?.Document?.FileNameProvider?.FileName, PinReportFileName);
        }

        public void SetAbsolutePinReportFileName(string value)
        {
            // An empty value is stored as given.
            if (string.IsNullOrEmpty(value))
            {
                PinReportFileName = value;
                return;
            }

            string basePath = ComponentInfo?.Document?.FileNameProvider?.FileName;

            // Without a usable base path the value is stored unchanged.
            if (string.IsNullOrEmpty(PathHelper.GetBasePath(basePath)))
            {
                PinReportFileName = value;
                return;
            }

            // Otherwise the path is stored relative to the document's file.
            PinReportFileName = PathHelper.GetRelativePath(basePath, value);
        }

        public void SetNewBasePath(string oldPath, string newPath)
        {
            if (string.IsNullOrEmpty(PinReportFileName))
            {
                return;
            }

            // Absolute names are kept as they are; relative ones are first resolved against the
            // old path. Either way, the result is then stored relative to the new path.
            string absolutePath = PathHelper.IsAbsolutePath(PinReportFileName) ? PinReportFileName : PathHelper.GetAbsolutePath(oldPath, PinReportFileName);
            PinReportFileName = PathHelper.GetRelativePath(newPath, absolutePath);
        }

        public TPinReportFileKind PinReportFileKind
        {
            get { return pinReportFileKind; }
            set
            {
                if (pinReportFileKind == value)
                {
                    return;
                }

                pinReportFileKind = value;
                // Dropping the cached translator makes the next DataTranslator access create one
                // for the new kind; assigning the same kind keeps the current translator.
                dataTranslator = null;
            }
        }

        public DataTranslator DataTranslator
        {
            get
            {
                if (dataTranslator == null)
                {
                    dataTranslator = DataTranslatorFactory.CreateTranslator(PinReportFileKind);
                }

                return dataTranslator;
            }
        }

        public string GetValue(PinTableRecord record, int fieldIndex)
        {
            return DataTranslator.GetValue(record, fieldIndex);
        }

        public string GetValue(PinTableRecord record, string fieldName)
        {
            // An unknown field name gives a null field here, and reading its FieldIndex then
            // throws NullReferenceException.
            var fieldIndex = GetField(fieldName).FieldIndex;
            return GetValue(record, fieldIndex);
        }

        public string GetValue(PinTableRecord record, TPinReportFileFieldKind fieldKind)
        {
            return DataTranslator.GetValue(record, fieldKind);
        }

        public void SetValue(PinTableRecord record, int fieldIndex, string value)
        {
            DataTranslator.SetValue(record, fieldIndex, value);
            // Only a write to the translator's net-name field re-evaluates group membership;
            // writes to other fields leave groups as they are.
            var field = GetField(DataTranslator.NetNameFieldName);
            if (field != null && field.FieldIndex == fieldIndex)
            {
                UpdateGroupMembership(record);
            }
        }

        public void SetValue(PinTableRecord record, string fieldName, string value)
        {
            var fieldIndex = GetField(fieldName).FieldIndex;
            SetValue(record, fieldIndex, value);
        }
        
        /// <summary>
        /// Returns the data for Net Name field of the pin report file.
        /// </summary>
        public string GetExternalNetName(PinTableRecord record)
        {
            return DataTranslator.GetExternalNetName(record);
        }
        
        public string RebuiltNetName(PinTableRecord record, string melnotroNetName)
        {
            // Each manager receives the previous one's output: bus form is applied first, then
            // net-pair rebuilding, and the pin-pair manager passes the name on unchanged.
            string netName = busManager.RebuiltNetName(record, melnotroNetName);
            netName = netDiffPairManager.RebuiltNetName(record, netName);
            netName = pinDiffPairManager.RebuiltNetName(record, netName);

            return netName;
        }
        
        public string GetBankNumber(PinTableRecord record)
        {
            return DataTranslator.GetBankNumber(record);
        }

        public bool IsIoPin(PinTableRecord record)
        {
            return DataTranslator.IsIoPin(record);
        }
    }
}
