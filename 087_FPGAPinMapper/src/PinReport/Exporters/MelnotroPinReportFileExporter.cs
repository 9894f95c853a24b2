/*
 * Exporter for the Melnotro report kind with a fixed list of fourteen columns, each tied to a
 * field kind except the display name and bus columns. It supplies a title line and a blank line as
 * its own header, and resolves values by column: display name from the pin, bus and diff pair
 * names from the external record, pin and net names from the pin, and other kinds read from the
 * record and converted by the translator.
 */
using System;
using FPGA.PinMapper.DataTranslators;
using FPGA.PinMapper.Helpers;
using FPGA.PinMapper.PinInfoDataStorage;
using FPGA.PinMapper.ViewModel;
using Rt_PinInfo.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace FPGA.PinMapper.PinReport.Exporters
{
    public class MelnotroPinReportFileExporter : CsvPinReportFileExporter
    {
        public MelnotroPinReportFileExporter()
        {
            // DataTranslator must be set before InitFieldList, which reads column names from it.
            DataTranslator = new DataTranslatorMelnotro();
            InitFieldList();
        }

        protected override TPinReportFileKind FileKind => TPinReportFileKind.Melnotro;
        protected override DataTranslator DataTranslator { get; }

        /// <summary>
        /// Column name paired with its field kind; a null kind marks the columns that
        /// GetExternalFieldValue handles by name before the lookup.
        /// </summary>
        Tuple<string, TPinReportFileFieldKind?>[] fieldList;

        void InitFieldList()
        {
            Tuple<string, TPinReportFileFieldKind?> GetFieldInfo(TPinReportFileFieldKind fieldKind)
            {
                return Tuple.Create(DataTranslator.GetFieldName(fieldKind), (TPinReportFileFieldKind?)fieldKind);
            }

            // This order is the default column order of a new file.
            fieldList = new[]
            {
                GetFieldInfo(TPinReportFileFieldKind.PinName),
                GetFieldInfo(TPinReportFileFieldKind.NetName),
                Tuple.Create(DisplayNameFieldName, (TPinReportFileFieldKind?)null),
                GetFieldInfo(TPinReportFileFieldKind.NetNameMapped),
                GetFieldInfo(TPinReportFileFieldKind.Location),
                GetFieldInfo(TPinReportFileFieldKind.IoBank),
                GetFieldInfo(TPinReportFileFieldKind.DefaultIoStandard),
                GetFieldInfo(TPinReportFileFieldKind.IoStandard),
                GetFieldInfo(TPinReportFileFieldKind.VccVolt),
                GetFieldInfo(TPinReportFileFieldKind.SlewRate),
                GetFieldInfo(TPinReportFileFieldKind.CurrentStrength),
                GetFieldInfo(TPinReportFileFieldKind.PullResistor),
                Tuple.Create(BusFieldName, (TPinReportFileFieldKind?)null),
                GetFieldInfo(TPinReportFileFieldKind.DiffPair),
            };
        }

        DataTranslatorMelnotro MelnotroDataTranslator => (DataTranslatorMelnotro)DataTranslator;

        string DisplayNameFieldName => MelnotroDataTranslator.DisplayNameFieldName;
        string BusFieldName => MelnotroDataTranslator.BusFieldName;
        #region Overridables

        protected override IEnumerable<string> GetHeader()
        {
            yield return "# Melnotro Pin Report File";
            yield return string.Empty;
        }

        protected override IEnumerable<string> GetDefaultFieldDefs()
        {
            return fieldList.Select(fieldInfo => fieldInfo.Item1);
        }

        /// <summary>
        /// Adds the display name column to the pin-side values used when no report data is loaded;
        /// other names go to the base.
        /// </summary>
        protected override string GetPinProperty(PinRecordViewModel pinRecord, string fieldName)
        {
            if (string.Equals(fieldName, DisplayNameFieldName))
            {
                return pinRecord.Pin.DisplayName;
            }

            return base.GetPinProperty(pinRecord, fieldName);
        }

        protected override string GetExternalFieldValue(PinRecordViewModel pinRecord, string fieldName)
        {
            if (string.Equals(fieldName, DisplayNameFieldName))
            {
                return pinRecord.Pin?.DisplayName;
            }

            if (string.Equals(fieldName, BusFieldName))
            {
                return pinRecord.ExternalData?.Bus?.Name;
            }

            // Linear search by exact column name; a name not in the list goes to the base, which
            // reads it from the external record by name.
            var fieldKind = fieldList.FirstOrDefault(fieldInfo => string.Equals(fieldInfo.Item1, fieldName))?.Item2;
            if (fieldKind != null)
            {
                if (fieldKind.Value.InSet(TPinReportFileFieldKind.PinName, TPinReportFileFieldKind.NetName))
                {
                    if (pinRecord.Pin == null) return null;
                    // Virtual call, so this goes through the override above and then the base,
                    // returning the pin name or net name.
                    return GetPinProperty(pinRecord, fieldName);
                }

                if (fieldKind.Value == TPinReportFileFieldKind.DiffPair)
                {
                    return pinRecord.ExternalData?.NetDiffPair?.Name;
                }

                // Remaining kinds are read from the external record and turned into Melnotro text by
                // the translator.
                var value = pinRecord.ExternalData?[fieldKind.Value];
                return DataTranslator.TranslateValue(value, fieldKind.Value);
            }

            return base.GetExternalFieldValue(pinRecord, fieldName);
        }
        #endregion
    }
}
