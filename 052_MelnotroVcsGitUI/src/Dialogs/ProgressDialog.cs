/*
 * Progress dialog that runs on the background dialog thread from its base class and exposes the
 * shared view model and its title to callers. Disposing it closes the window.
 */
using System;
using Melnotro.Vcs.Git.Contracts.Interfaces.Dialogs;
using Melnotro.Vcs.Git.Contracts.Interfaces.ViewModels;
using Melnotro.Vcs.Git.Contracts.Interfaces.Views;

namespace Melnotro.Vcs.Git.UI.Dialogs
{
    public class ProgressDialog : BackgroundDialogBase, IProgressDialog
    {
        public ProgressDialog(Func<IProgressMonitorView> viewFactory, IProgressMonitorViewModel viewModel)
            : base(viewFactory, viewModel)
        {
            ViewModel = viewModel;
        }

        public string Title
        {
            get => ViewModel.Title;
            set => ViewModel.Title = value;
        }

        public IProgressMonitorViewModel ViewModel { get; private set; }

        /// <summary>
        /// Lets a using block end the progress window by calling Close.
        /// </summary>
        public void Dispose()
        {
            Close();
        }
    }
}
