/*
 * Command wrapper whose Title follows the state the command reports: each CanExecute query calls
 * getState, copies its Header into the observable Title and answers with its CanExecute flag.
 * Execution and CanExecuteChanged go to a DevExpress DelegateCommand, and the non-generic
 * TitledCommand adapts parameterless delegates by ignoring the parameter.
 */
using System;
using System.Windows.Input;
using DevExpress.Mvvm;
using Melnotro.Controls.Wpf;

namespace Melnotro.BOM.Common.UI.Utils
{
    public class TitledCommand<T> : NotifyPropertyChangedBase, ICommand<T>
    {
        private readonly DelegateCommand<T> innerCommand;
        private string title;

        public string Title
        {
            get => title;
            set => Set(ref title, value);
        }

        public TitledCommand(Action<T> executeMethod, Func<T, CommandState> getState, bool? useCommandManager = null)
        {
            innerCommand = new DelegateCommand<T>(executeMethod, target =>
            {
                // Title changes only as a side effect of a CanExecute query, so it stays as it was
                // until the command is requeried, for example after RaiseCanExecuteChanged.
                var state = getState(target);
                this.Title = state.Header;
                return state.CanExecute;

            }, useCommandManager);
        }

        /// <summary>
        /// The object overloads serve plain ICommand users such as WPF bindings; the typed
        /// overloads below serve ICommand&lt;T&gt;.
        /// </summary>
        public void Execute(object parameter) => (innerCommand as ICommand).Execute(parameter);

        public bool CanExecute(object parameter) => (innerCommand as ICommand).CanExecute(parameter);

        public event EventHandler CanExecuteChanged
        {
            add { innerCommand.CanExecuteChanged += value; }
            remove { innerCommand.CanExecuteChanged -= value; }
        }
        public void Execute(T param)
        {
            innerCommand.Execute(param);
        }

        public bool CanExecute(T param)
        {
            return innerCommand.CanExecute(param);
        }

        public void RaiseCanExecuteChanged()
        {
            innerCommand.RaiseCanExecuteChanged();
        }
    }

    public class TitledCommand : TitledCommand<object>
    {
        public TitledCommand(Action executeMethod, Func<CommandState> getState, bool? useCommandManager = null)
            : base(obj => executeMethod(), obj => getState(), useCommandManager)
        {
        }
    }
}
