using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.ComponentSearch.View.ViewModels;
using Melnotro.Edp.Search.Common.Interfaces;
using RT_ClientServerInterface;
using MessageBox = Melnotro.Controls.Wpf.MessageBox;

namespace Melnotro.Edp.ComponentSearch.View
{
    /// <summary>
    /// The search sources run their SDK requests directly; this is the executor they are handed.
    /// </summary>
    public sealed class SdkRequestExecutor : ISdkRequestExecutor
    {
    }

    /// <summary>
    /// Asks the user through message boxes.
    /// </summary>
    public sealed class DialogService : IDialogService
    {
        public TDialogResult ConfirmYesNoEx(string message)
        {
            return MessageBox.Show(message, "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes
                ? TDialogResult.RESULT_YES
                : TDialogResult.RESULT_NO;
        }
    }
}

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    /// <summary>
    /// The components selected in one panel, shared by its grid and details.
    /// </summary>
    public sealed class SelectedComponentsManager : ISelectedComponentsProvider
    {
        public event EventHandler SelectionChanged;

        public ObservableCollectionEx<ComponentViewModel> SelectedComponents { get; } = new ObservableCollectionEx<ComponentViewModel>();

        public IEnumerable<ComponentViewModel> GetSelectedComponents()
        {
            return SelectedComponents.ToList();
        }

        /// <summary>
        /// The selected component when exactly one is selected, else null.
        /// </summary>
        public ComponentViewModel GetSelectedComponent()
        {
            return SelectedComponents.Count == 1 ? SelectedComponents[0] : null;
        }

        /// <summary>
        /// With suppressChangeEvents, SelectionChanged is not raised.
        /// </summary>
        public void ChangeSelection(IEnumerable<ComponentViewModel> newSelection, bool suppressChangeEvents)
        {
            if (suppressChangeEvents)
            {
                SelectedComponents.ReplaceAllSuppressChangeEvents(newSelection);
                return;
            }

            SelectedComponents.ReplaceAll(newSelection);
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
