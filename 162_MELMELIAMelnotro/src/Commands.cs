using MELMELIA.Melnotro.PresentationLayer;
using MELMELIA.Common;

namespace MELMELIA.Melnotro
{
	using EDP = RT_Workspace;
	using DXP = RT_ClientServerInterface;
	public class Commands
	{
        /// <summary>
        /// Shows the extension's panel through the host GUI manager and returns quietly if the
        /// client or the GUI manager is unavailable. If the panel is closed it is first activated
        /// in the current form, and in every case it is then made visible.
        /// </summary>
        internal void Command_OpenDftAssistant(DXP.IServerDocumentView argView, ref string argParameters)
        {
            DXP.IClient client = global::DXP.GlobalVars.Client;
            if (client == null)
            {
                return;
            }

            DXP.IGUIManager gUIManager = client.GetGUIManager();
            if (gUIManager == null)
            {
                return;
            }

            if (!gUIManager.GetPanelIsOpen("SellaTor"))
            {
                gUIManager.SetPanelActiveInCurrentForm("SellaTor");
            }

            gUIManager.SetPanelVisibleInCurrentForm("SellaTor", true);
        }
	}
}
