/*
 * Maps a report kind to a new exporter of that kind, a fresh instance per call so state set by Run
 * is not shared; kinds without a case, such as Unknown, throw NotImplementedException carrying the
 * kind's name.
 */
using Rt_PinInfo.Interfaces;
using System;

namespace FPGA.PinMapper.PinReport.Exporters
{
    static class PinReportFileExporterFactory
    {
        internal static PinReportFileExporter GetExporter(TPinReportFileKind fileKind)
        {
            switch (fileKind)
            {
                case TPinReportFileKind.Melnotro:
                    return new MelnotroPinReportFileExporter();
                case TPinReportFileKind.Altera:
                    return new AlteraPinReportFileExporter();
                case TPinReportFileKind.Xilinx:
                    return new XilinxPinReportFileExporter();
                case TPinReportFileKind.XilinxISE:
                    return new IsePinReportFileExporter();
            }
            throw new NotImplementedException(fileKind.ToString());
        }
    }
}
