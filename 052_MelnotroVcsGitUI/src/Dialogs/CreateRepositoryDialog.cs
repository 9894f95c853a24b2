/*
 * Wraps a create-repository view and its view model, which the constructor binds as data context,
 * and reports whether the window closed with a true result.
 */
using Melnotro.Vcs.Git.Contracts.Interfaces.Dialogs;
using Melnotro.Vcs.Git.Contracts.Interfaces.ViewModels;
using Melnotro.Vcs.Git.Contracts.Interfaces.Views;

namespace Melnotro.Vcs.Git.UI.Dialogs
{
    public class CreateRepositoryDialog : ICreateRepositoryDialog
    {
        private readonly ICreateRepositoryView view;

        public CreateRepositoryDialog() { }

        public CreateRepositoryDialog(ICreateRepositoryView createRepositoryView, ICreateRepositoryViewModel gitCreateRepositoryViewModel)
        {
            this.view = createRepositoryView;
            this.view.DataContext = gitCreateRepositoryViewModel;
        }

        public bool ShowDialog()
        {
            // A null DialogResult, as when the window is closed without one, counts as false.
            return view.ShowDialog() ?? false;
        }
    }
}
