/*
 * Exporter for the Altera report kind: reuses the CSV export with the Altera data translator, and
 * when no existing columns are reused it writes just the pin name and net name columns.
 */
using FPGA.PinMapper.DataTranslators;
using FPGA.PinMapper.PinInfoDataStorage;
using FPGA.PinMapper.ViewModel;
using Rt_PinInfo.Interfaces;
using System.Collections.Generic;

namespace FPGA.PinMapper.PinReport.Exporters
{
    public class AlteraPinReportFileExporter : CsvPinReportFileExporter
    {
        protected override DataTranslator DataTranslator { get; } = new DataTranslatorAltera();
        public AlteraPinReportFileExporter() { }
        #region Abstract member overloads

        protected override TPinReportFileKind FileKind => TPinReportFileKind.Altera;

        protected override IEnumerable<string> GetDefaultFieldDefs()
        {
            yield return PinNameFieldName;
            yield return NetNameFieldName;
        }
        #endregion
    }
}
