/*
 * Stored form of the pin report file kind. Unknown is 0, the default for an unset value, and
 * Melnotro, Altera, Xilinx and ISE follow as 1 to 4.
 */
namespace FPGA.PinMapper.Serialization.V1
{
    public enum PinReportFileKindData
    {
        Unknown = 0,
        Melnotro,
        Altera,
        Xilinx,
        ISE
    }
}
