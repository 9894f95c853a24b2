using Melnotro.Edp.Classes.Utils;
using RT_PCB;

namespace Melnotro.Edp.Classes
{
    public static class Extensions
    {
        /// <summary>
        /// Gets the colour of a layer from the PCB system options.
        /// </summary>
        /// <param name="layer">The layer</param>
        /// <returns>The layer colour</returns>
        public static uint LayerColor(this Basic.TV7_Layer layer)
        {
            // Both COM objects are released when the using blocks end, even when an exception is
            // thrown. A missing client throws, and a non-PCB server gives a null.
            var pcbServer = DXP.GlobalVars.Client.GetServerModuleByName("PCB") as IPCB_ServerInterface;
            using (new ComObjectReleaser(pcbServer))
            {
                var systemOptions = pcbServer.GetState_SystemOptions();
                using (new ComObjectReleaser(systemOptions))
                {
                    return systemOptions.GetState_LayerColors_V7(layer);
                }
            }
        }
    }
}
