/*
 * Backs a dialog that asks for a new label. The text is bound to NewLabel, and OK or Cancel sets
 * DialogResult to true or false, raising OnDialogResultSet when the value changes so the host can
 * close and read NewLabel.
 */
using System;
using System.Windows.Input;

using Melnotro.Controls.Wpf;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.VersionControl.Contracts.Interfaces;


namespace Melnotro.VersionControl.Wpf.ViewModels
{
    public class QueryLabelViewModel : NotifyPropertyChangedBase, IQueryLabelViewModel
    {
        bool? dialogResult;
        public event EventHandler<WpfServerDialogResultArgs> OnDialogResultSet;
        
        public ICommand OKCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }

        /// <summary>
        /// Plain auto-property without change notification, so values written from code are not
        /// pushed to the view.
        /// </summary>
        public string NewLabel { get; set; }

        #region IDialogViewModel members implementation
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
        public QueryLabelViewModel()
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
