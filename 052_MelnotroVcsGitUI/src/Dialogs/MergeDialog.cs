/*
 * Runs the conflict-resolution window. The given files are loaded into the view model, the bound
 * view is shown modally, and only a confirmed result hands the view model's files back.
 */
using Melnotro.Vcs.Git.Contracts.Interfaces.Dialogs;
using Melnotro.Vcs.Git.Contracts.Interfaces.ViewModels;
using Melnotro.Vcs.Git.Contracts.Interfaces.Views;
using Melnotro.Vcs.Git.Contracts.Models;
using System.Collections.Generic;

namespace Melnotro.Vcs.Git.UI.Dialogs
{
    internal class MergeDialog : IMergeDialog
    {
        private readonly IMergeView view;
        private readonly IMergeViewModel viewModel;

        public MergeDialog()
        { }

        public MergeDialog(IMergeView view, IMergeViewModel viewModel)
        {
            this.view = view;
            this.viewModel = viewModel;
            this.view.DataContext = viewModel;
        }

        public IEnumerable<ConflictFile> ShowDialog(IEnumerable<ConflictFile> conflictedFiles)
        {
            // Loaded before ShowDialog so the window opens with these files. Passing null yields
            // an empty list.
            viewModel.SetFiles(conflictedFiles);

            // Only an explicit true result returns files. False or null returns null, so callers
            // must treat null as not confirmed.
            return this.view.ShowDialog() == true ? viewModel.GetFiles() : null;
        }
    }
}
