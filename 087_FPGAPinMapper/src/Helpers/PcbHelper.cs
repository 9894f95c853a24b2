/*
 * Reports whether the PCB server is loaded and starts it only when it is not.
 */
namespace FPGA.PinMapper.Helpers
{
    internal static class PcbHelper
    {
        private const string PcbServerName = "PCB";

        internal static bool IsServerLoaded()
        {
            return DxpHelper.IsServerLoaded(PcbServerName);
        }

        internal static bool StartServer()
        {
            return IsServerLoaded() || DxpHelper.StartServer(PcbServerName);
        }
    }
}
