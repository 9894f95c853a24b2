/*
 * Modal window that hosts a local history dialog view model and closes itself when the view model
 * raises CloseDialog.
 */
using System;

using Melnotro.Controls.Wpf;
using Melnotro.VersionControl.Contracts.Interfaces;


namespace Melnotro.VersionControl.Wpf.Views
{
    public partial class LocalHistoryDialog : Window, ILocalHistoryDialog
    {
        #region Constructors
        public LocalHistoryDialog(ILocalHistoryDialogViewModel viewModel)
        {
            viewModel.CloseDialog += ViewModel_CloseDialog;
            // The inner view model is switched to dialog mode before the window sets its
            // DataContext and loads its XAML.
            viewModel.LocalHistoryViewModel.AsDialog = true;

            this.DataContext = viewModel;
            this.InitializeComponent();
        }
        #endregion


        #region Event Handlers
        private void ViewModel_CloseDialog(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion


        #region ILocalHistoryDialog Members
        /// <summary>
        /// ShowDialog blocks the caller until the window closes.
        /// </summary>
        void ILocalHistoryDialog.Show()
        {
            this.ShowDialog();
        }
        #endregion
    }
}
