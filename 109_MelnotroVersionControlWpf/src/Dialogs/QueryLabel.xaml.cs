/*
 * A small fixed-border dialog that asks for a label. NewLabel reads and writes the injected view
 * model's value, so a caller can preset the text and read the entry back.
 */
using System.Windows;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.VersionControl.Contracts.Interfaces.Dialogs;
using FormBorderStyle = System.Windows.Forms.FormBorderStyle;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Interfaces.ViewModels;

namespace Melnotro.VersionControl.Wpf.Dialogs
{
    public class QueryLabel : WpfServerDialog, IQueryLabelDialog
    {
        private readonly IQueryLabelViewModel viewModel;

        public string NewLabel
        {
            get { return viewModel.NewLabel; }
            set { viewModel.NewLabel = value;}
        }

        public QueryLabel(IQueryLabelView view, IQueryLabelViewModel viewModel)
            : base(view as System.Windows.Controls.UserControl, viewModel)
        {
            this.viewModel = viewModel;
            Title = Properties.Resources.QueryLabelFormTitle;
            HelpName = "QueryLabelForm";
            // The fixed-dialog border stops the user from resizing the dialog.
            FormBorderStyle = FormBorderStyle.FixedDialog;
        }

        protected override void SetSize()
        {
            // Only Size is set, since the fixed border makes a minimum unnecessary.
            Size = new Size(400, 130);
        }
    }
}
