/*
 * View model for one component-check warning. It exposes the model's values and two commands that
 * send a module command about the warned component. Both commands go through ProcessCommand, which
 * finds the component's document path from the schematic document and designator, builds callback
 * parameters and sends the command with the current client view.
 */
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Simulation.Common.DocumentViews.Helpers;
using Melnotro.Simulation.Common.DocumentViews.Models.Verification;

namespace Melnotro.Simulation.Common.DocumentViews.ViewModels.Verification
{
    public class ComponentCheckWarningViewModel : NotifyPropertyChangedBase
    {
        private readonly ComponentCheckWarning model;

        public ComponentCheckWarningViewModel(ComponentCheckWarning model)
        {
            this.model = model;
        }

        public string Designator => model.Designator;

        public string Comment => model.Comment;

        private string warningGroup;

        public string WarningGroup
        {
            get
            {
                // The display text is computed once and cached, so later changes to the model's
                // CheckType are not reflected.
                return warningGroup ?? (warningGroup = EnumHelper.GetDisplayValue(model.CheckType));
            }
        }

        public ComponentCheckType CheckType => model.CheckType;

        public int WarningCount => model.Count;

        private ICommand addModelCommand;

        public ICommand AddModelCommand => addModelCommand ?? (addModelCommand = new SimpleCommand(AddModel));

        private ICommand navigateToComponentCommand;

        public ICommand NavigateToComponentCommand => navigateToComponentCommand ?? (navigateToComponentCommand = new SimpleCommand(NavigateToComponent));

        private void NavigateToComponent()
        {
            ProcessCommand("SIM:EditModel");
        }

        private void AddModel()
        {
            ProcessCommand("SIM:AddModel");
        }

        /// <summary>
        /// For example, AddModel sends "SIM:AddModel" with parameters for the component's path and
        /// designator. The view argument is null when there is no Client.
        /// </summary>
        void ProcessCommand(string messageCallbackProcess)
        {
            var parameters = Messenger.GetMessageCallbackParameters(Messenger.GetDocumentPathByComponentName(model.SchDocument, model.Designator),
                model.Designator);


            DXP.Utils.MessageRouterSendCommandToModule(messageCallbackProcess, parameters, DXP.GlobalVars.Client?.GetCurrentView());
        }
    }
}
