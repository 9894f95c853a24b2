/*
 * Names status registers by index: main, FPGA version and PCB version.
 */
namespace MELMELIA.Hwif.XJLink2
{
    enum StatusRegister : int
    {
        Main = 0,
        FpgaVersion = 1,
        PcbVersion = 2,
    }
}
