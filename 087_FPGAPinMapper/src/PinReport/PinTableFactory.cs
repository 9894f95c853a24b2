/*
 * Turns a DataTable read from an external pin report into a PinTable. Column names become the
 * table's fields. The file kind is either given or detected by asking each known kind's translator
 * whether it recognizes those names. Rows are keyed by the translator's converted pin name. Rows
 * with an empty or repeated name are skipped and counted, and the counts are reported in one error
 * message after filling. With no columns, or no pin name field, an error is shown and null is
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using FPGA.PinMapper.DataTranslators;
using FPGA.PinMapper.Helpers;
using FPGA.PinMapper.Infrastructure;
using FPGA.PinMapper.PinInfoDataStorage;
using Rt_PinInfo.Interfaces;
using EnumHelper = Melnotro.Controls.Wpf.EnumHelper;

namespace FPGA.PinMapper.PinReport
{
    public class NetNameDiff
    {
        public Model.Pin Pin { get; set; }
        public string OldNetName { get; set; }
        public string NewNetName { get; set; }
    }

    internal static class PinTableFactory
    {
        private static PinTable CreatePinTable(DataTable externalData)
        {
            var fieldNames = new List<string>(externalData.Columns.Count);
            for (int i = 0; i < externalData.Columns.Count; i++)
            {
                fieldNames.Add(externalData.Columns[i].ColumnName);
            }
            if (fieldNames.Count == 0) return null;

            return new PinTable(fieldNames);
        }

        /// <summary>
        /// Counts the skipped rows for each pin name. The first skip for a name stores 1.
        /// </summary>
        private static void AddDuplicate(string duplicate, Dictionary<string, int> duplicates)
        {
            if (duplicates.TryGetValue(duplicate, out var count))
            {
                duplicates[duplicate] = ++count;
            }
            else
            {
                duplicates.Add(duplicate, 1);
            }
        }

        private static void FillPinTable(PinTable pinTable, DataTable externalData, Dictionary<string, int> pinDuplicates)
        {
            var pinNameFieldName = pinTable.DataTranslator.PinNameFieldName;
            pinTable.BeginDataUpdate();
            try
            {
                for (int i = 0; i < externalData.Rows.Count; i++)
                {
                    var row = externalData.Rows[i];
                    // The pin name column is found by the translator's field name, and its cell is
                    // cast to string.
                    var externalPinName = (string)row[pinNameFieldName];

                    var melnotroPinName = pinTable.DataTranslator.ExternalToMelnotroPinName(externalPinName);

                    // Only the first row with a given pin name is kept. Later rows with that name,
                    // and rows whose name converts to empty, are only counted.
                    if (string.IsNullOrEmpty(melnotroPinName) || pinTable.ContainsPin(melnotroPinName))
                    {
                        AddDuplicate(melnotroPinName, pinDuplicates);
                        continue;
                    }

                    var pinRecord = pinTable.AddRecord(melnotroPinName);
                    foreach (var field in pinTable.Fields)
                    {
                        // Every field cell is copied into the record at its field index.
                        var str = (string)row[field.FieldName];
                        pinRecord[field.FieldIndex] = str;
                    }
                }
            }
            finally
            {
                // EndDataUpdate sits in a finally block, so update mode is closed even if a row
                // throws.
                pinTable.EndDataUpdate();
            }
        }
        
        private static TPinReportFileKind TryToAutodetectFileKind(IEnumerable<string> fieldNames)
        {
            // Kinds are tried in enum order, and the first translator that recognizes the field
            // names decides the kind.
            foreach (var fileKind in EnumHelper.GetValues<TPinReportFileKind>().Where(k => k != TPinReportFileKind.eKind_Unknown))
            {
                if (DataTranslatorFactory.CreateTranslator(fileKind).RecognizeFields(fieldNames)) return fileKind;
            }
            return TPinReportFileKind.eKind_Unknown;
        }


        internal static PinTable CreatePinTable(DataTable externalData, TPinReportFileKind fileKind)
        {
            PinTable pinTable = CreatePinTable(externalData);
            if (pinTable == null)
            {
                Messages.UnknownPinReportDataFormatError();
                return null;
            }

            pinTable.PinReportFileKind = fileKind != TPinReportFileKind.eKind_Unknown
                ? fileKind
                : TryToAutodetectFileKind(pinTable.Fields.Select(f => f.FieldName).ToArray());

            // A null PinNameField means the translator's pin name column is not among the fields.
            // If the translator names no such column, the format is reported as unknown instead.
            if (pinTable.PinNameField == null)
            {
                var pinNameFieldName = pinTable.DataTranslator.PinNameFieldName;
                if (!string.IsNullOrEmpty(pinNameFieldName))
                {
                    Messages.PinNameFieldNotFoudError(pinNameFieldName);
                }
                else
                {
                    Messages.UnknownPinReportDataFormatError();
                }
                return null;
            }

            var pinDuplicates = new Dictionary<string, int>();

            FillPinTable(pinTable, externalData, pinDuplicates);

            if (pinDuplicates.Any())
            {
                var dup = new StringBuilder();
                foreach (var pair in pinDuplicates)
                {
                    if (string.IsNullOrEmpty(pair.Key))
                    {
                        // The count of unnamed rows is placed at the start of the message.
                        dup.Insert(0, $"{pair.Value} pins were found without a name.\n");
                    }
                    else
                    {
                        // The stored count covers only the skipped rows, so 1 is added for the
                        // kept row. For example, "A1" in three rows stores 2 and reports "3
                        // duplicates".
                        dup.Append($"{pair.Value + 1} duplicates were found with the name \"{pair.Key}\".\n");
                    }
                }

                Messages.ShowError(dup.ToString().TrimEnd());
            }

            return pinTable;
        }

    }
}
