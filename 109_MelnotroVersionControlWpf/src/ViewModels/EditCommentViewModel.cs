/*
 * Backs a comment dialog that offers earlier comments stored under the VCSCommitForm history key.
 * The history is read once in the constructor, newest first. Picking an entry copies its text into
 * Comment, which the user can still edit. OK saves a non-empty comment back to the history and
 * sets DialogResult to true, while Cancel sets it to false. Each change of DialogResult raises
 * OnDialogResultSet for the hosting window.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

using Melnotro.Controls.Wpf;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.VersionControl.Contracts.Interfaces.History;
using Melnotro.VersionControl.Contracts.Interfaces.ViewModels;
using Melnotro.VersionControl.Contracts.Models.History;


namespace Melnotro.VersionControl.Wpf.ViewModels
{
    public class EditCommentViewModel : NotifyPropertyChangedBase, IEditCommentViewModel
    {
        private const string HistoryRoot = "VCSCommitForm";
        private string comment = string.Empty;
        private readonly ICommentHistoryService historyService;

        private ICommentHistoryItem selectedHistoryComment;
        private bool isKeepCheckedOutVisibility;

        bool? dialogResult;
        public bool? DialogResult
        {
            get
            {
                return this.dialogResult;
            }
            set
            {
                // The event fires only when Set reports a change, so assigning the same result
                // twice notifies once.
                if (this.Set(ref this.dialogResult, value))
                {
                    this.OnDialogResultSet?.Invoke(this, new WpfServerDialogResultArgs(value));
                }
            }
        }

        public string Comment
        {
            get => this.comment;
            set => this.Set(ref this.comment, value);
        }

        public bool IsKeepCheckedOutVisible
        {
            get => this.isKeepCheckedOutVisibility;
            set => this.Set(ref this.isKeepCheckedOutVisibility, value);
        }

        public ICommentHistoryItem SelectedHistoryComment
        {
            get => this.selectedHistoryComment;
            set
            {
                if (this.Set(ref this.selectedHistoryComment, value))
                {
                    // A null selection clears the comment to an empty string rather than null.
                    this.Comment = this.selectedHistoryComment?.Value ?? string.Empty;
                }
            }
        }

        public event EventHandler<WpfServerDialogResultArgs> OnDialogResultSet;

        public ObservableCollection<ICommentHistoryItem> HistoryComments { get; set; }
        
        public ICommand OKCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }

        public EditCommentViewModel(ICommentHistoryService historyService)
        {
            this.historyService = historyService;

            this.InitializeCommands();
            this.InitializeHistory();
        }

        private void InitializeHistory()
        {
            // Sorting by ID descending puts the highest ID first, so IDs 1, 2, 3 are listed as 3,
            // 2, 1.
            var history = this.historyService.GetAll(HistoryRoot).OrderByDescending(x => x.ID);

            this.HistoryComments = new ObservableCollection<ICommentHistoryItem>(history);
        }

        private void InitializeCommands()
        {
            this.OKCommand = new RelayCommand<object>(x => this.OKCommandExecute());
            this.CancelCommand = new RelayCommand<object>(x => this.CancelCommandExecute());
        }

        private void OKCommandExecute()
        {
            // Saving runs before the result is set, so the comment is already in the history when
            // OnDialogResultSet handlers run. The new item is not added to HistoryComments.
            this.SaveComment();

            this.DialogResult = true;
        }

        private void CancelCommandExecute()
        {
            this.DialogResult = false;
        }

        private void SaveComment()
        {
            if (!string.IsNullOrEmpty(this.Comment))
            {
                var item = new CommentHistoryItem(this.Comment);

                this.historyService.Save(item, HistoryRoot);
            }
        }
    }
}
