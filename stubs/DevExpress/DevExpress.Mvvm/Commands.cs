// Stand-in for DevExpress.Mvvm: delegate and async commands.
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DevExpress.Mvvm
{
    public interface IDelegateCommand : ICommand
    {
        void RaiseCanExecuteChanged();
    }

    public interface IAsyncCommand : IDelegateCommand
    {
        bool IsExecuting { get; }
    }

    /// <summary>Command that runs its delegates; CanExecuteChanged follows CommandManager and RaiseCanExecuteChanged.</summary>
    public abstract class CommandBase<T> : IDelegateCommand
    {
        private readonly Func<T, bool> canExecute;
        private EventHandler canExecuteChanged;

        private readonly bool useCommandManager;

        protected CommandBase(Func<T, bool> canExecute, bool useCommandManager = true) { this.canExecute = canExecute; this.useCommandManager = useCommandManager; }

        public event EventHandler CanExecuteChanged
        {
            add { canExecuteChanged += value; if (useCommandManager) CommandManager.RequerySuggested += value; }
            remove { canExecuteChanged -= value; if (useCommandManager) CommandManager.RequerySuggested -= value; }
        }

        public virtual bool CanExecute(T parameter) => canExecute == null || canExecute(parameter);

        public void RaiseCanExecuteChanged() => canExecuteChanged?.Invoke(this, EventArgs.Empty);

        bool ICommand.CanExecute(object parameter) => CanExecute(Convert(parameter));

        void ICommand.Execute(object parameter) => ExecuteCore(Convert(parameter));

        protected abstract void ExecuteCore(T parameter);

        private static T Convert(object parameter)
        {
            if (parameter == null) return default(T);
            if (parameter is T t) return t;
            return (T)System.Convert.ChangeType(parameter, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public class DelegateCommand<T> : CommandBase<T>, ICommand<T>
    {
        private readonly Action<T> execute;

        public DelegateCommand(Action<T> executeMethod) : this(executeMethod, null) { }
        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod) : base(canExecuteMethod) { execute = executeMethod; }
        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod, bool? useCommandManager) : base(canExecuteMethod, useCommandManager ?? true) { execute = executeMethod; }

        public void Execute(T parameter)
        {
            if (CanExecute(parameter)) execute(parameter);
        }

        protected override void ExecuteCore(T parameter) => Execute(parameter);
    }

    public class DelegateCommand : DelegateCommand<object>
    {
        public DelegateCommand(Action executeMethod) : this(executeMethod, null) { }
        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
            : base(_ => executeMethod(), canExecuteMethod == null ? null : _ => canExecuteMethod()) { }

        public void Execute() => Execute(null);
        public bool CanExecute() => CanExecute(null);
    }

    /// <summary>Command running an asynchronous delegate; it cannot run again while a run is going on.</summary>
    public class AsyncCommand<T> : CommandBase<T>, IAsyncCommand
    {
        private readonly Func<T, Task> execute;
        private bool isExecuting;

        public AsyncCommand(Func<T, Task> executeMethod) : this(executeMethod, null) { }
        public AsyncCommand(Func<T, Task> executeMethod, Func<T, bool> canExecuteMethod) : base(canExecuteMethod) { execute = executeMethod; }

        public bool IsExecuting
        {
            get => isExecuting;
            private set { isExecuting = value; RaiseCanExecuteChanged(); }
        }

        public override bool CanExecute(T parameter) => !IsExecuting && base.CanExecute(parameter);

        public async Task ExecuteAsync(T parameter)
        {
            if (!CanExecute(parameter)) return;
            IsExecuting = true;
            try { await execute(parameter); }
            finally { IsExecuting = false; }
        }

        public void Execute(T parameter) => ExecuteCore(parameter);

        protected override async void ExecuteCore(T parameter) => await ExecuteAsync(parameter);
    }

    public class AsyncCommand : AsyncCommand<object>
    {
        public AsyncCommand(Func<Task> executeMethod) : this(executeMethod, null) { }
        public AsyncCommand(Func<Task> executeMethod, Func<bool> canExecuteMethod)
            : base(_ => executeMethod(), canExecuteMethod == null ? null : _ => canExecuteMethod()) { }

        public Task ExecuteAsync() => ExecuteAsync(null);
    }
}
