/*
 * A comment-editing dialog with a fixed title and help topic. It exposes the comment text and the
 * visibility of the keep-checked-out option as pass-throughs to the injected view model, so
 * callers read and write the view model's state directly.
 */
using System.Windows;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.VersionControl.Contracts.Interfaces.Dialogs;
using Melnotro.VersionControl.Contracts.Interfaces.ViewModels;
using Melnotro.VersionControl.Contracts.Interfaces.Views;

namespace Melnotro.VersionControl.Wpf.Dialogs
{
    public class EditComment : WpfServerDialog, IEditCommentDialog
    {
        private readonly IEditCommentViewModel viewModel;

        public string Comment
        {
            get { return viewModel.Comment; }
            set { viewModel.Comment = value; }
        }

        public bool IsKeepCheckedOutVisible
        {
            get { return viewModel.IsKeepCheckedOutVisible; }
            set { viewModel.IsKeepCheckedOutVisible = value; }
        }

        public EditComment(IEditCommentView view, IEditCommentViewModel viewModel)
            : base(view as System.Windows.Controls.UserControl, viewModel)
        {
            this.viewModel = viewModel;
            Title = Properties.Resources.EditCommentFormTitle;
            HelpName = "EditCommentForm";
        }

        protected override void SetSize()
        {
            // The minimum equals the initial size, so the dialog can grow but never shrinks below
            // 392×300.
            Size = new Size(392, 300);
            MinimumSize = new Size(392, 300);
        }
    }
}
