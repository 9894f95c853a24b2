/*
 * Holds the files shown in the merge-conflict window and the choice made for each. SetFiles wraps
 * each ConflictFile in a ConflictFileViewModel, setting UserActionForAll copies one choice to
 * every wrapper, and OK stays disabled while any file is still at None. OK and Cancel set the
 * passed window's DialogResult and close it. MergeDialog reads GetFiles only after a true result.
 */
using Melnotro.Controls.Wpf;
using Melnotro.Vcs.Git.Contracts;
using Melnotro.Vcs.Git.Contracts.Interfaces.Services;
using Melnotro.Vcs.Git.Contracts.Interfaces.ViewModels;
using Melnotro.Vcs.Git.Contracts.Models;
using Melnotro.Vcs.Git.UI.Common;
using DevExpress.Mvvm.Native;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Melnotro.Vcs.Git.UI.ViewModels
{
    internal class MergeViewModel : NotifyPropertyChangedBase, IMergeViewModel
    {
        private readonly IIconService iconService;

        /// <summary>
        /// Backing field for the bulk choice. It is not reapplied to files added later by SetFiles.
        /// </summary>
        private UserAction userActionForAll;

        public MergeViewModel(IIconService iconService)
        {
            this.iconService = iconService;
            this.Files = new ObservableCollectionEx<ConflictFileViewModel>();
            this.InitializeCommands();
        }

        private void InitializeCommands()
        {
            this.OKCommand = new RelayCommand<object>(this.OKCommandExecute, this.CanOKCommand);
            this.CancelCommand = new RelayCommand<object>(this.CancelCommandExecute);
        }

        public UserAction UserActionForAll
        {
            get => this.userActionForAll;
            set
            {
                this.Set(ref this.userActionForAll, value);
                // Overwrites any per-file choice made earlier.
                this.UpdateUserActionForAllFiles(this.userActionForAll);

                // Refreshes OK's enabled state, since a bulk change can move every file from None
                // to a choice or back.
                this.OKCommand.RaiseCanExecuteChanged();
            }
        }

        public ObservableCollectionEx<ConflictFileViewModel> Files { get; }
        public RelayCommand<object> OKCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }

        public void SetFiles(IEnumerable<ConflictFile> files)
        {
            // Cleared first, so each call replaces the list rather than appending to it.
            this.Files.Clear();

            if (files != null)
            {
                this.Files.AddRange(files.Select(f => new ConflictFileViewModel(f, this.iconService)));
            }
        }

        public IEnumerable<ConflictFile> GetFiles()
        {
            // The selection is lazy, running only when enumerated, so it reflects Files at that
            // time.
            return this.Files.Select(f => f.File);
        }

        private void UpdateUserActionForAllFiles(UserAction action)
        {
            this.Files.ForEach(f => f.UserAction = action);
        }

        private void CancelCommandExecute(object obj)
        {
            // The command parameter must be a Melnotro.Controls.Wpf.Window; other values fail the
            // cast.
            System.Windows.Window window = (Melnotro.Controls.Wpf.Window)obj;
            window.DialogResult = false;
            window.Close();
        }

        private bool CanOKCommand(object obj)
        {
            // All on an empty list is true, so OK is enabled when there are no files.
            return this.Files.All(f => f.UserAction != UserAction.None);
        }

        private void OKCommandExecute(object obj)
        {
            System.Windows.Window window = (Melnotro.Controls.Wpf.Window)obj;
            window.DialogResult = true;
            window.Close();
        }
    }
}
