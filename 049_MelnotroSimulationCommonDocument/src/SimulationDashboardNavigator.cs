/*
 * A WPF document view that ties server view notifications to a SimulationDashboardViewModel. The
 * constructor stores the view model and registers it as the notification handler. The filter
 * method builds its code list from the codes that same view model reports. Dispose drops the
 * reference before the base view is disposed.
 */
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.Simulation.Common.DocumentViews.ViewModels;
using DXP;
using RT_ClientServerInterface;

namespace Melnotro.Simulation.Common.DocumentViews
{
    /// <summary>
    /// Helps to navigate from SimulationModel's event callback into the SimulationDashboardViewModel instance and its methods
    /// </summary>
    public class SimulationDashboardNavigator : WpfDocumentView, IViewWithNotificationFilter
    {
        SimulationDashboardViewModel simulationDashboardViewModel = null;

        public SimulationDashboardNavigator(ServerPanelForm argFrm, string argViewName, IServerDocument argOwnerDocument, 
            SimulationDashboardViewModel simulationDashboardViewModel, 
            string argCaption = null) : base(argFrm, argViewName, argOwnerDocument, argCaption)
        {
            this.simulationDashboardViewModel = simulationDashboardViewModel;            
            // Registration happens in the constructor, so the view model is the handler from the
            // moment the view exists.
            RegisterServerViewNotificationHandler(simulationDashboardViewModel);
        }

        protected override void Dispose(bool disposing)
        {
            // Clearing the field means the disposed view no longer holds the view model.
            simulationDashboardViewModel = null;
            base.Dispose(disposing);
        }
        public void GetNotificationHandlers(INotificationCodeList notificationCodeList)
        {
            // Each code the view model reports is copied, in order, into the filter list, so the
            // list matches the view model's registered codes.
            int[] registeredViewNotificatonCodes = simulationDashboardViewModel.GetRegisteredViewNotificationCodes();
            for (int i = 0; i < registeredViewNotificatonCodes.Length; i++)
            {
                notificationCodeList.AddNotificationCode(registeredViewNotificatonCodes[i]);
            }
        }
    }
}
