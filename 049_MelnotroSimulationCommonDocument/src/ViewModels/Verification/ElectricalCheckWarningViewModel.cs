/*
 * View model for one electrical-check warning. It exposes its type, display text and count, plus a
 * command that shows its messages under the electrical rule check category.
 */
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Simulation.Common.DocumentViews.Helpers;
using Melnotro.Simulation.Common.DocumentViews.Models.Verification;
using Melnotro.Simulation.Common.DocumentViews.Properties;

namespace Melnotro.Simulation.Common.DocumentViews.ViewModels.Verification
{
    public class ElectricalCheckWarningViewModel : NotifyPropertyChangedBase
    {
        private readonly ElectricalCheckWarning model;

        public ElectricalCheckWarningViewModel(ElectricalCheckWarning model)
        {
            this.model = model;
        }

        private string warningType;

        public string WarningType
        {
            get
            {
                // The display text is computed once on first read and cached. Later changes to the
                // model's CheckType are not shown.
                return warningType ?? (warningType = EnumHelper.GetDisplayValue(model.CheckType));
            }
        }

        public ElectricalCheckType CheckType
        {
            get => model.CheckType;
        }

        public int WarningCount => model.Count;

        private ICommand navigateToWarningCommand;

        public ICommand NavigateToWarningCommand => navigateToWarningCommand ?? (navigateToWarningCommand = new SimpleCommand(NavigateToWarning));

        /// <summary>
        /// GlobalParamErrors warnings attach the "SIM:EditGlobalParameters" callback to their
        /// messages. Every other type attaches "SIM:EditComponent".
        /// </summary>
        private void NavigateToWarning()
        {
            var category = Resources.VerificationStep_Section_ElectricalRuleCheck;
            var messageCallback = CheckType == ElectricalCheckType.GlobalParamErrors
                ? "SIM:EditGlobalParameters" : "SIM:EditComponent";
            Messenger.ShowMessages(model.SchDocument, category, messageCallback, model.Messages);
        }
    }
}
