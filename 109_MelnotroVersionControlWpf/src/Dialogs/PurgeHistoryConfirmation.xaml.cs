/*
 * A confirmation dialog for purging history. It fixes a caption, a help topic and a fixed-dialog
 * border. The caller reads the purge settings gathered by the injected view model through
 * PurgeData.
 */
using System.Windows;
using System.Windows.Forms;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.VersionControl.Contracts;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Interfaces.Dialogs;
using Melnotro.VersionControl.Contracts.Models;
using FormBorderStyle = System.Windows.Forms.FormBorderStyle;

namespace Melnotro.VersionControl.Wpf.Dialogs
{
    public class PurgeHistoryConfirmation : WpfServerDialog, IPurgeHistoryConfirmationDialog
    {
        private readonly IPurgeHistoryConfirmationViewModel viewModel;

        public PurgeHistoryConfirmation(IPurgeHistoryConfirmationView view,
                                        IPurgeHistoryConfirmationViewModel viewModel)
            : base(view as System.Windows.Controls.UserControl, viewModel)
        {
            this.viewModel = viewModel;
            Title = Properties.Resources.StorageManager_ConfirmPurgeHistoryCaption;
            HelpName = "PurgeHistoryForm";
            FormBorderStyle = FormBorderStyle.FixedDialog;
        }

        /// <summary>
        /// Read-only pass-through, so the data is whatever the view model holds when it is read.
        /// </summary>
        public PurgeHistoryData PurgeData { get { return viewModel.PurgeData; } }

        protected override void SetSize()
        {
            // The fixed-dialog border keeps the user from resizing, so no minimum size is set.
            Size = new Size(590, 445);
        }
    }
}
