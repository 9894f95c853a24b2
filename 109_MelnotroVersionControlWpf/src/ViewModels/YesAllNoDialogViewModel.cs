/*
 * Dialog view model offering Yes, Yes to All and No as commands. Each command sets Result, and a
 * changed Result sets DialogResult to true. A changed DialogResult raises OnDialogResultSet with
 * the new value, so one button press both records the choice and signals that the dialog is done.
 */
using Melnotro.Controls.Wpf;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.VersionControl.Contracts.Interfaces.ViewModels;
using Melnotro.VersionControl.Contracts.Models.Dialogs;
using System;
using System.Windows.Input;

namespace Melnotro.VersionControl.Wpf.ViewModels
{
    public class YesAllNoDialogViewModel : NotifyPropertyChangedBase, IYesAllNoDialogViewModel, IDialogViewModel
    {
        private string message;
        private bool? dialogResult;
        private MultipleChoiceResult result;

        public event EventHandler<WpfServerDialogResultArgs> OnDialogResultSet;

        public string Message
        {
            get => message;
            set => Set(ref message, value, nameof(Message));
        }

        public bool? DialogResult
        {
            get => dialogResult;
            set
            {
                // The event fires only when Set reports a change, so assigning the same value
                // again raises nothing.
                if (Set(ref dialogResult, value, nameof(DialogResult)))
                    OnDialogResultSet?.Invoke(this, new WpfServerDialogResultArgs(value));
            }
        }

        public MultipleChoiceResult Result
        {
            get => result;
            set
            {
                // DialogResult is always set to true here, so the choice itself is read from
                // Result. Once DialogResult is already true, a later different choice sets it to
                // the same value and raises no second OnDialogResultSet.
                if (Set(ref result, value, nameof(Result)))
                    DialogResult = true;
            }
        }

        public ICommand YesToAllCommand { get; private set; }
        public ICommand YesCommand { get; private set; }
        public ICommand NoCommand { get; private set; }

        public YesAllNoDialogViewModel()
        {
            InitializeCommands();
        }

        private void InitializeCommands()
        {
            YesToAllCommand = new RelayCommand<object>(x => this.Result = MultipleChoiceResult.YesToAll);
            YesCommand = new RelayCommand<object>(x => this.Result = MultipleChoiceResult.Yes);
            NoCommand = new RelayCommand<object>(x => this.Result = MultipleChoiceResult.No);
        }
    }
}
