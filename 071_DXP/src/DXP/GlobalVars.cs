using RT_ClientServerInterface;
using Rt_EDesignData;

namespace DXP
{
    /// <summary>
    /// The host objects a plug-in reaches: the client handed to the plug-in factory, and what the
    /// client gives out. Everything but the client is asked of the client on each use.
    /// </summary>
    public static class GlobalVars
    {
        public static IClient Client { get; set; }

        public static IClientAPI_Interface ClientApi
        {
            get { return Client?.GetClientAPI(); }
        }

        public static IDXPWorkSpace DXPWorkSpace
        {
            get { return Client?.GetDXPWorkspace(); }
        }

        public static IDXPWorkspacePreferences DXPWorkspacePreferences
        {
            get { return DXPWorkSpace?.DM_Preferences(); }
        }

        public static IGUIManager GUIManager
        {
            get { return Client?.GetGUIManager(); }
        }

        public static IDXPMelnotroPortal Portal
        {
            get { return Client?.GetDXPMelnotroPortal(); }
        }

        public static IEDesignDataInterface EDesignData
        {
            get { return Client?.GetServerModuleByName(Rt_EDesignData.Consts.cEDesignDataServerName) as IEDesignDataInterface; }
        }

        public static Rt_EDMS.IEDMS_AFSManager GetDXPAFSManager()
        {
            return Edms.GetAfsManager();
        }
    }
}
