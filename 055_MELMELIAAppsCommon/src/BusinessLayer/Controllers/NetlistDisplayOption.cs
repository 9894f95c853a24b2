using MELMELIA.Controls.Controllers;

namespace MELMELIA.AppsCommon.BusinessLayer.Controllers
{
    /// <summary>The display options of the debug connection test's netlist search, as netlist display flags.</summary>
    public static class NetlistDisplayOption
    {
        /// <summary>The devices and pins of the external boards are searched, not the circuit's.</summary>
        public const NetlistElementDisplay ExternalBoardDevicesOnTop = NetlistElementDisplay.ExternalBoards;
    }
}
