/*
 * Writes pins to a CSV pin report. PreProcess, after the base has moved any existing file to a
 * backup, reads that backup's header lines when rewriting; DoExport then writes the header,
 * defines the columns and writes one row per pin, and PostProcess drops the column list. In
 * rewrite mode column names come from the loaded report's fields, otherwise from subclass
 * defaults, and GetFieldValue picks each cell from the pin or its external record.
 */
using Melnotro.Csv;
using DXP;
using FPGA.PinMapper.Helpers;
using FPGA.PinMapper.PinInfoDataStorage;
using FPGA.PinMapper.ViewModel;
using Rt_CsvFile.Interfaces;
using Rt_PinInfo.Interfaces;
using RT_CommonInterfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FPGA.PinMapper.PinReport.Exporters
{
    public abstract class CsvPinReportFileExporter : PinReportFileExporter
    {
        protected abstract IEnumerable<string> GetDefaultFieldDefs();

        protected string PinNameFieldName => DataTranslator.PinNameFieldName;
        protected string NetNameFieldName => DataTranslator.NetNameFieldName;

        string[] oldHeader;
        #region PreProcess

        protected override void PreProcess()
        {
            base.PreProcess();
            // Read from the backup because base.PreProcess has already moved the target file
            // there; null makes WriteHeader use GetHeader. ToArray runs the iterator now, while
            // the backup exists.
            oldHeader = (RewriteMode && File.Exists(BackupFileName))
                ? GetFileHeader(BackupFileName).ToArray()
                : null;
        }

        /// <summary>
        /// Iterator method: the reader is only created, opened and closed when the result is
        /// enumerated, and finally closes it even if enumeration stops early.
        /// </summary>
        IEnumerable<string> GetFileHeader(string fileName)
        {
            ICsvReader reader = new CsvReader(fileName);
            CsvFileConsts.Init(reader);
            reader.Open();

            try
            {
                var header = reader.GetHeader();
                if (string.IsNullOrEmpty(header))
                    yield break;
                // The header arrives as one string; splitting on CRLF gives one element per line,
                // and a trailing CRLF leaves an empty last element that is dropped below, so
                // "a\r\nb\r\n" yields "a" and "b".
                var lines = header.Split(new[]{ "\r\n" }, StringSplitOptions.None);
                for (var i = 0; i < lines.Length; i++)
                {
                    var line = lines[i];
                    if (i == lines.Length - 1 && string.IsNullOrEmpty(line))
                    {
                        yield break;
                    }
                    yield return line;
                }
            }
            finally { reader.Close(); }
        }

        protected virtual IEnumerable<string> GetHeader()
        {
            return Enumerable.Empty<string>();
        }

        void WriteHeader(ICsvWriter writer)
        {
            // A header read from the backup, even an empty one, wins over the subclass header.
            foreach (var line in (oldHeader)
                ?? GetHeader().ToArray())
            {
                writer.WriteLine(line);
            }
        }

        IEnumerable<string> GetFieldDefs()
        {
            // Only in rewrite mode are the loaded report's field names reused; a null or empty
            // list falls back to the subclass defaults.
            var names = RewriteMode
                ? ReportData?.Fields.Select(f => f.FieldName).ToArray()
                : null;

            if (!names.IsNullOrEmpty())
            {
                return names;
            }

            return GetDefaultFieldDefs();
        }

        protected List<Tuple<string, ICsvField>> CsvFields { get; private set; }

        void CreateFields(ICsvWriter writer, IEnumerable<string> fieldDefs)
        {
            IStrings strings = new ADStrings();
            foreach (var fieldDef in fieldDefs)
            {
                strings.Add(fieldDef);
            }
            writer.DefineFields(strings);
        }

        void UpdateFieldList(ICsvWriter writer, IEnumerable<string> fieldDefs)
        {
            // Pairs each name with its writer field so WritePin can fill cells in column order
            // without looking fields up again.
            CsvFields = new List<Tuple<string, ICsvField>>();
            foreach (var fieldName in fieldDefs)
            {
                var field = writer.FieldByName(fieldName);
                CsvFields.Add(Tuple.Create(fieldName, field));
            }
        }

        void CreateFields(ICsvWriter writer)
        {
            // Materialized once so defining the columns and looking them up by name use the same
            // list.
            var fieldDefs = GetFieldDefs().ToArray();
            CreateFields(writer, fieldDefs);
            UpdateFieldList(writer, fieldDefs);
        }
        #endregion
        #region PostProcess

        protected override void PostProcess()
        {
            base.PostProcess();
            CsvFields = null;
        }
        #endregion

        string GetPinNetName(PinRecordViewModel pinRecord)
        {
            var pin = pinRecord.Pin;
            // A pin marked PerceiveAsNoNet gets no net name; with an external record the result
            // goes through the record's RebuiltNetName.
            var netName = pin.PerceiveAsNoNet ? null : pin.Net?.Name;
            if (pinRecord.ExternalData == null) return netName;
            return pinRecord.ExternalData.RebuiltNetName(netName);
        }

        protected virtual string GetPinProperty(PinRecordViewModel pinRecord, string fieldName)
        {
            if (string.Equals(fieldName, PinNameFieldName))
            {
                return pinRecord.Pin.Name;
            }

            if (string.Equals(fieldName, NetNameFieldName))
            {
                return GetPinNetName(pinRecord);
            }

            return null;
        }

        protected virtual string GetExternalFieldValue(PinRecordViewModel pinRecord, string fieldName)
        {
            return pinRecord.ExternalData?[fieldName];
        }

        string GetFieldValue(PinRecordViewModel pinRecord, string fieldName)
        {
            // Order matters: rows with no Pin take values from the external record only; ToRight
            // net names come from the pin; without report data values come from the pin; otherwise
            // from the record, with the pin name filled in when no record exists.
            if (pinRecord.Pin == null)
            {
                return GetExternalFieldValue(pinRecord, fieldName);
            }

            if (pinRecord.SyncStatus == PinRecordStatus.ToRight && string.Equals(fieldName, NetNameFieldName))
            {
                return GetPinNetName(pinRecord);
            }

            if (ReportData == null)
            {
                return GetPinProperty(pinRecord, fieldName);
            }

            if (pinRecord.ExternalData == null 
            && string.Equals(fieldName, PinNameFieldName))
            {
                return pinRecord.Pin.Name; // Override missing properties (instead values from PinRecordViewModel.ExternalData)
            }

            return GetExternalFieldValue(pinRecord, fieldName);
        }

        void WritePin(PinRecordViewModel pin, ICsvWriter writer)
        {
            foreach (var csvField in CsvFields)
            {
                var fieldName = csvField.Item1;
                var csv = csvField.Item2;
                var value = GetFieldValue(pin, fieldName);
                csv.SetAsString(value);
            }
        }

        void WriteData(PinRecordViewModel[] pins, ICsvWriter writer)
        {
            foreach (var pin in pins)
            {
                // With report data loaded, pins that have no external record are left out unless
                // their status is ToRight.
                if (ReportData != null && pin.ExternalData == null
                 && pin.SyncStatus != PinRecordStatus.ToRight)
                {
                    continue;
                }
                writer.AddRow();
                WritePin(pin, writer);
                writer.WriteRow();
            }
        }
        #region Abstract member overloads

        protected override void DoExport()
        {
            ICsvWriter writer = new CsvWriter(FileName);
            CsvFileConsts.Init(writer);
            writer.Open();
            try
            {
                // Header lines go out before the field definitions; the writer is closed even if
                // writing fails.
                WriteHeader(writer);
                CreateFields(writer);
                WriteData(Pins, writer);
            }
            finally { writer.Close(); }
        }
        #endregion
    }
}
