/*
 * Document view that hosts a pad/via templates panel: the constructor registers the panel for
 * server view notifications and keeps a reference to it for later disposal.
 */
using Melnotro.Dxp.Classes.Wpf;
using DXP;
using RT_ClientServerInterface;

namespace Melnotro.PCB.Common.DocumentViews
{
    public class PcbPadViaTemplatesNavigator : WpfDocumentView
    {
        private Views.PCBPadViaTemplatesPanel pcbPadViaTemplatesPanel;
        public PcbPadViaTemplatesNavigator(ServerPanelForm argFrm, string argViewName, IServerDocument argOwnerDocument, Views.PCBPadViaTemplatesPanel templatePanel, string argCaption)
            : base(argFrm, argViewName, argOwnerDocument, argCaption)
        {
            RegisterServerViewNotificationHandler(templatePanel);
            pcbPadViaTemplatesPanel = templatePanel;
        }

        protected override void Dispose(bool disposing)
        {
            // Nulling the field after disposing keeps a repeated Dispose call from disposing the
            // panel twice.
            pcbPadViaTemplatesPanel?.Dispose();
            pcbPadViaTemplatesPanel = null;
            base.Dispose(disposing);
        }
    }
}
