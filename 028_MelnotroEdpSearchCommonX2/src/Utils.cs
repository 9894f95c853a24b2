/*
 * Returns the host's all-user application data folder. Throws an Exception whose message names the
 * failing step when the global client or its client API is null.
 */
using DXP;

namespace Melnotro.Edp.Search.Common.X2
{
    public class Utils
    {
        public static string GetSpecialFolderMelnotroAllUserApplicationData()
        {
            var client = GlobalVars.Client ?? throw new System.Exception("GetApplicationDataFolder: dxp client is null");
            var clientApi =
                client.GetClientAPI() ??
                throw new System.Exception("GetApplicationDataFolder: dxp client api is null");

            return clientApi.SpecialFolder_MelnotroAllUserApplicationData();
        }
    }
}
