/*
 * Hosts the rules-and-violations panel as a WPF document view that owns its view model. The
 * constructor registers the view model for server view notifications and keeps it.
 * GetNotificationHandlers reports the codes that view model declares, and Dispose disposes it
 * before the base view. PcbPanelBase adds nothing to BasePanel.
 */
using DevExpress.Xpf.Ribbon;
using BD_Panel_ServerPanelEntryInterface;
using CommonClientServerPanelInterfaces;
using DXP;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.Views.Common;
using RT_ClientServerInterface;
using RT_DXP_DXP_ServerOperationsInterface;
using RT_Document;
using RT_EDIFU_EDIFU_ServerOperationsInterface;
using RT_MSO_CDB_ITEMS;
using RT_PCB_ObjectModelInterface;
using RT_PCBInterface;
using RT_PCBRuleAndConstraintEditorInterface;
using RT_PCBRuleAndConstraintsEditorInterface;
using RT_PCBRules_And_Violations_Panel_ServerInterface;
using RT_ServerPanelInterface;
using RT_ServerSCHEngineInterface;
using Melnotro.PCB.DocumentViews.ViewModels;

namespace Melnotro.PCB.DocumentViews
{
    public class PcbPanelBase : BasePanel
    {
    }
    
    internal class PcbRulesAndViolationsNavigator : WpfDocumentView, IViewWithNotificationFilter
    {
        public PcbRulesAndViolationsNavigator(ServerPanelForm argFrm, string argViewName, IServerDocument argOwnerDocument, PCBRulesAndViolationsPanelViewModel viewModel,  string argCaption) : base(argFrm, argViewName, argOwnerDocument, argCaption)
        {
            RegisterServerViewNotificationHandler(viewModel);
            this.viewModel = viewModel;
        }

        /// <summary>
        /// The view model is disposed before the base view. Clearing the field makes a repeated
        /// Dispose skip it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            viewModel?.Dispose();
            viewModel = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Copies every code the view model reports into the caller's list. After Dispose the field
        /// is null, and this call would throw.
        /// </summary>
        public void GetNotificationHandlers(INotificationCodeList notificationCodeList)
        {
            var codes = viewModel.GetRegisteredViewNotificationCodes();
            foreach (var code in codes)
                notificationCodeList.AddNotificationCode(code);
        }

        private PCBRulesAndViolationsPanelViewModel viewModel;
    }
}
