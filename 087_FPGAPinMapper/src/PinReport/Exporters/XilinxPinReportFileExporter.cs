/*
 * Exporter for the Xilinx report kind: reuses the CSV export with the Xilinx data translator, and
 * when no existing columns are reused it writes just the pin name and net name columns.
 */
using FPGA.PinMapper.DataTranslators;
using FPGA.PinMapper.PinInfoDataStorage;
using FPGA.PinMapper.ViewModel;
using Rt_PinInfo.Interfaces;
using System.Collections.Generic;

namespace FPGA.PinMapper.PinReport.Exporters
{
    public class XilinxPinReportFileExporter : CsvPinReportFileExporter
    {
        protected override DataTranslator DataTranslator { get; } = new DataTranslatorXilinx();
        public XilinxPinReportFileExporter() { }

        #region Abstract member overloads

        protected override TPinReportFileKind FileKind => TPinReportFileKind.Xilinx;

        protected override IEnumerable<string> GetDefaultFieldDefs()
        {
            yield return PinNameFieldName;
            yield return NetNameFieldName;
        }
        #endregion
    }
}
