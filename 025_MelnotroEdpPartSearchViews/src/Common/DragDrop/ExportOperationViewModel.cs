/*
 * Exposes one export operation as a command plus enabled, visible and caption state. The action
 * runs on Export, and RefreshState re-reads the rest from a supplied callback.
 */
using System;
using System.Windows;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction.SupplyDataInsertion;
using Melnotro.Edp.Search.Common.View.ViewModels.Common;

namespace Melnotro.Edp.PartSearch.Views.Common.DragDrop
{
    public class ExportOperationViewModel : ExportOperationViewModelBase
    {
        private readonly Func<ExportOperationState> getState;

        /// <summary>
        /// With this constructor getState stays null, so RefreshState would throw when it invokes
        /// it.
        /// </summary>
        public ExportOperationViewModel()
        {
        }

        public ExportOperationViewModel(Action action, Func<ExportOperationState> getState)
        {
            Export = new SimpleCommand(action);
            this.getState = getState;
        }

        public override void RefreshState()
        {
            var newOperationState = getState();

            // A null state disables and hides the operation and clears its text.
            Enabled = newOperationState != null && newOperationState.Enabled;
            Visible = newOperationState != null && newOperationState.Visible;
            Text = newOperationState?.Caption;
        }
    }
}
