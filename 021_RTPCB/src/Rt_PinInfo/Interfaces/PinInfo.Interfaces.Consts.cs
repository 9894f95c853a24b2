/*
 * Holds the server name string for the FPGA pin mapper.
 */
namespace Rt_PinInfo.Interfaces
{
    public class Consts {
        public const string cFpgaPinMapperServerName = "FpgaPinMapper";
    }
}
