/*
 * A multiple-choice prompt dialog whose message and result live in the injected view model, while
 * its title is the dialog's own Title. Unlike the other dialogs, it sets no fixed title or help
 * topic, so callers supply the caption through IYesAllNoDialog.Title.
 */
using System.Windows;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.VersionControl.Contracts.Interfaces.Dialogs;
using Melnotro.VersionControl.Contracts.Interfaces.ViewModels;
using Melnotro.VersionControl.Contracts.Interfaces.Views;
using Melnotro.VersionControl.Contracts.Models.Dialogs;
using FormBorderStyle = System.Windows.Forms.FormBorderStyle;

namespace Melnotro.VersionControl.Wpf.Dialogs
{
    public class YesAllNo : WpfServerDialog, IYesAllNoDialog
    {
        private readonly IYesAllNoDialogViewModel viewModel;

        public MultipleChoiceResult Result { get { return viewModel.Result; } }

        /// <summary>
        /// An explicit implementation that maps the interface's Title onto the inherited window
        /// title.
        /// </summary>
        string IYesAllNoDialog.Title
        {
            get { return Title; }
            set { Title = value; }
        }

        public string Message
        {
            get { return viewModel.Message; }
            set { viewModel.Message = value; }
        }

        public YesAllNo(IYesAllNoDialogView view, IYesAllNoDialogViewModel viewModel)
            : base(view as System.Windows.Controls.UserControl, viewModel)
        {
            this.viewModel = viewModel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
        }

        protected override void SetSize()
        {
            // Fixed at 300×125 by the fixed-dialog border set in the constructor.
            Size = new Size(300, 125);
        }
    }
}
