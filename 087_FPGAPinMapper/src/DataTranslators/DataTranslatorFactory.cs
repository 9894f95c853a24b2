
/*
 * Picks the translator class for a report file kind: Melnotro, Altera Quartus, Xilinx Vivado or
 * Xilinx ISE. Any other kind gets the plain DataTranslator, which has no field map, recognises no
 * headers and returns null for every kind-based lookup.
 */
namespace FPGA.PinMapper.DataTranslators
{
    internal static class DataTranslatorFactory
    {
        internal static DataTranslator CreateTranslator(Rt_PinInfo.Interfaces.TPinReportFileKind fileKind)
        {
            switch (fileKind)
            {
                case Rt_PinInfo.Interfaces.TPinReportFileKind.prfkMelnotro:
                    return new DataTranslatorMelnotro();
                    
                case Rt_PinInfo.Interfaces.TPinReportFileKind.prfkAlteraQuartus:
                    return new DataTranslatorAltera();
                    
                case Rt_PinInfo.Interfaces.TPinReportFileKind.prfkXilinxVivado:
                    return new DataTranslatorXilinx();
                    
                case Rt_PinInfo.Interfaces.TPinReportFileKind.prfkXilinxISE:
                    return new DataTranslatorIse();

                default:
                    return new DataTranslator();
            }
        }
    }
}
