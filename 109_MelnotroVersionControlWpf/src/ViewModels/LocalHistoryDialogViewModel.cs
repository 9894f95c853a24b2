/*
 * Wraps a local history view model for display in a dialog. The constructor points it at the
 * focused document's full path, or else the focused project's path, or else an empty string, and
 * refreshes it once. CloseCommand raises CloseDialog so the window can close itself.
 */
using System;
using System.Windows.Input;

// using Melnotro.VersionControl.Wpf.Common; -- declared nowhere and nothing of it is used
using Melnotro.Controls.Wpf;
using Melnotro.VersionControl.Contracts.Interfaces;
using RT_ClientServerInterface;

namespace Melnotro.VersionControl.Wpf.ViewModels
{
    public class LocalHistoryDialogViewModel : ILocalHistoryDialogViewModel
    {
        public ILocalHistoryViewModel LocalHistoryViewModel { get; private set; }

        public event EventHandler CloseDialog;

        public ICommand CloseCommand { get; }
        public ICommand CompareCommand { get; }

        public LocalHistoryDialogViewModel(ILocalHistoryViewModel localHistoryViewModel, IDXPWorkSpace workSpace)
        {
            this.LocalHistoryViewModel = localHistoryViewModel;

            string currentPath = string.Empty;

            if (workSpace.DM_FocusedDocument() != null)
            {
                currentPath = workSpace.DM_FocusedDocument().DM_FullPath();
            }
            else if (workSpace.DM_FocusedProject() != null)
            {
                currentPath = workSpace.DM_FocusedProject().DM_ProjectFullPath();
            }

            this.LocalHistoryViewModel.Refresh(currentPath);

            this.CloseCommand = new RelayCommand<object>(this.CloseCommandExecute);

            // The compare command is taken from the inner view model, which must also implement
            // ICombinedCommandProxyHandler or this cast throws InvalidCastException.
            this.CompareCommand = ((ICombinedCommandProxyHandler)this.LocalHistoryViewModel).CompareCommand;
        }

        private void CloseCommandExecute(object obj)
        {
            this.CloseDialog?.Invoke(this, EventArgs.Empty);
        }

    }
}
