/*
 * Hosts the board configuration view model in a document view panel and connects it to the server.
 * The constructor registers the view model for server notifications and sends panel focus to its
 * main list. SetFocusTo switches tabs by name, GetNotificationHandlers reports the codes the view
 * model listens for, and Dispose releases the view model before the base view.
 */
using Melnotro.Controls.Wpf.ViewModels.TreeView;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.Dxp.Commands;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Commands;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Views;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels;
using Melnotro.PCB.Common.DocumentViews.Drag;
using Melnotro.Dxp.Controls;
using Melnotro.Dxp.Managers;
using Basic;
using DevExpress.Mvvm;
using DXP;
using RT_ClientServerInterface;
using RT_ClientServerInterface.Enums;
using RT_ClientServerInterface.GuiManager;
using RT_PCB;
using System.Windows;
using Melnotro.Dxp.Classes;
using Melnotro.Dxp.Controls.Wpf;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Views.Controls.TreeListViews;
using RT_Engine;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration
{
    public class PcbBoardConfigurationNavigator : WpfDocumentView, IDocumentViewChangeFocus, IViewWithNotificationFilter
    {
        public PcbBoardConfigurationNavigator(ServerPanelForm argFrm, string argViewName, IServerDocument argOwnerDocument, BoardConfigurationViewModel viewModel, string argCaption)
            : base(argFrm, argViewName, argOwnerDocument, argCaption)
        {
            this.viewModel = viewModel;
            RegisterServerViewNotificationHandler(viewModel);
            // This handler uses the constructor's view model parameter, so each time the form
            // gains focus, focus moves to the main list of the current tab.
            argFrm.GotFocus += (s, e) => {  viewModel.SetFocusToMainListInCurrentTab(); };
        }

        void IDocumentViewChangeFocus.SetFocusTo(string argctivityName)
        {
            viewModel.ActivateTab(argctivityName);
        }

        protected override void Dispose(bool disposing)
        {
            // The null-conditional call lets disposal reach the base class even when no view model
            // was stored.
            viewModel?.Dispose();
            base.Dispose(disposing);
        }

        private BoardConfigurationViewModel viewModel;

        public void GetNotificationHandlers(INotificationCodeList notificationCodeList)
        {
            // Every code the view model returns is added in array order, and an empty array adds
            // none.
            var notificationCodes = viewModel.GetRegisteredViewNotificationCodes();
            for (int i = 0; i < notificationCodes.Length; i++)
            {
                notificationCodeList.AddNotificationCode(notificationCodes[i]);
            }

        }
    }


}
