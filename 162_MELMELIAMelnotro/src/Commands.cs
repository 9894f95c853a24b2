using MELMELIA.Melnotro.PresentationLayer;
using MELMELIA.Common;
using DXP = Melnotro.CommonClient;

namespace MELMELIA.Melnotro
{
	using EDP = RT_Workspace;
	public class Commands
	{
        internal void Command_OpenDftAssistant(DXP.IServerDocumentView argView, ref string argParameters)
        {
            DXP.IClient client = DXP.GlobalVars.Client;
            // Without a host client or GUI manager, the command does nothing and reports nothing.
            if (client == null)
            {
                return;
            }

            DXP.IGUIManager gUIManager = DXP.IClientHelper.GetGUIManager(client);
            if (gUIManager == null)
            {
                return;
            }

            // An open panel is only shown below; a closed one is first made active in the current
            // form.
            if (!gUIManager.GetPanelIsOpen("SellaTor"))
            {
                gUIManager.SetPanelActiveInCurrentForm("SellaTor");
            }

            gUIManager.SetPanelVisibleInCurrentForm("SellaTor", true);
        }
	}
}
