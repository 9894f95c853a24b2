/*
 * Backs a confirmation dialog for purging history and exposes a PurgeHistoryData object that the
 * caller reads after the dialog closes. The constructor fills it with defaults: purge before a
 * date derived from the StartPurgingAfter preference, and keep 10. OK and Cancel only set
 * DialogResult, which raises OnDialogResultSet when it changes.
 */
using System;
using System.Windows.Input;

using Melnotro.Controls.Wpf;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Models;

namespace Melnotro.VersionControl.Wpf.ViewModels
{
    public class PurgeHistoryConfirmationViewModel : NotifyPropertyChangedBase, IPurgeHistoryConfirmationViewModel
    {
        readonly IVcsPreferences vcsPreferences;

        public ICommand OKCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }

        /// <summary>
        /// Created at construction and never replaced, so bindings and the caller share the same
        /// instance.
        /// </summary>
        public PurgeHistoryData PurgeData { get; private set; } = new PurgeHistoryData();

        #region IDialogViewModel members implementation
        bool? dialogResult;
        public event EventHandler<WpfServerDialogResultArgs> OnDialogResultSet;
        public bool? DialogResult
        {
            get
            {
                return this.dialogResult;
            }
            set
            {
                if (this.Set(ref this.dialogResult, value))
                {
                    this.OnDialogResultSet?.Invoke(this, new WpfServerDialogResultArgs(value));
                }
            }
        }
        #endregion

        #region Constructor
        public PurgeHistoryConfirmationViewModel(IVcsPreferences vcsPreferences)
        {
            this.vcsPreferences = vcsPreferences;

            this.InitializeCommands();
            this.InitializeDefaultState();
        }

        void InitializeDefaultState()
        {
            this.PurgeData.PurgeType = PurgeType.BeforeDate;
            this.PurgeData.PurgeOlderThanDays = this.vcsPreferences.StartPurgingAfter;
            // The date is that many days before the current local time, with the time of day kept.
            // With StartPurgingAfter set to 30, it is exactly 30 days before this moment.
            this.PurgeData.PurgeBeforeDate = DateTime.Now.AddDays(-this.PurgeData.PurgeOlderThanDays);
            this.PurgeData.NumberToKeep = 10;
        }

        void InitializeCommands()
        {
            this.OKCommand = new RelayCommand<object>(x => this.OKCommandExecute());
            this.CancelCommand = new RelayCommand<object>(x => this.CancelCommandExecute());
        }
        #endregion

        #region Commands implementation
        void OKCommandExecute()
        {
            this.DialogResult = true;
        }

        void CancelCommandExecute()
        {
            this.DialogResult = false;
        }
        #endregion
    }
}
