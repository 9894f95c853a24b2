using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Melnotro.Controls.Wpf
{
    /// <summary>
    /// Base of the commands: CanExecuteChanged is raised on request and, for commands that stay
    /// executable when their form is closed, also whenever WPF re-queries commands. The others are
    /// re-queried only through RaiseCanExecuteChanged.
    /// </summary>
    public abstract class CommandBase : ICommand
    {
        private readonly bool useCommandManager;
        private EventHandler canExecuteChanged;

        protected CommandBase(bool useCommandManager)
        {
            this.useCommandManager = useCommandManager;
        }

        public event EventHandler CanExecuteChanged
        {
            add
            {
                canExecuteChanged += value;
                if (useCommandManager)
                    CommandManager.RequerySuggested += value;
            }
            remove
            {
                canExecuteChanged -= value;
                if (useCommandManager)
                    CommandManager.RequerySuggested -= value;
            }
        }

        public abstract bool CanExecute(object parameter);

        public abstract void Execute(object parameter);

        public void RaiseCanExecuteChanged()
        {
            canExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        protected static T CastParameter<T>(object parameter)
        {
            if (parameter == null)
                return default(T);
            if (parameter is T typed)
                return typed;
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (type.IsEnum && parameter is string name)
                return (T)Enum.Parse(type, name);
            return (T)Convert.ChangeType(parameter, type);
        }
    }

    /// <summary>
    /// A command running a parameterless action. It is a RelayCommand of object, so view models may
    /// treat both kinds alike.
    /// </summary>
    public class SimpleCommand : RelayCommand<object>
    {
        public SimpleCommand(Action execute, Func<bool> canExecute = null, bool isExecutableWhenFormClosed = true)
            : base(Ignore(execute ?? throw new ArgumentNullException(nameof(execute))), canExecute == null ? null : _ => canExecute(), isExecutableWhenFormClosed)
        {
        }

        private static Action<object> Ignore(Action action) => _ => action();
    }

    /// <summary>A command running an action with the command parameter.</summary>
    public class RelayCommand : CommandBase
    {
        private readonly Action<object> execute;
        private readonly Predicate<object> canExecute;

        public RelayCommand(Action<object> execute, Predicate<object> canExecute = null, bool isExecutableWhenFormClosed = true)
            : base(isExecutableWhenFormClosed)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.canExecute = canExecute;
        }

        public override bool CanExecute(object parameter) => canExecute == null || canExecute(parameter);

        public override void Execute(object parameter)
        {
            if (CanExecute(parameter))
                execute(parameter);
        }
    }

    /// <summary>A command running an action with the command parameter converted to T.</summary>
    public class RelayCommand<T> : CommandBase
    {
        private readonly Action<T> execute;
        private readonly Func<T, bool> canExecute;
        private readonly bool preventExecuteWhenInvalid;

        /// <param name="preventExecuteWhenInvalid">When false, Execute runs the action even if CanExecute is false.</param>
        public RelayCommand(Action<T> execute, Func<T, bool> canExecute = null, bool isExecutableWhenFormClosed = true, bool preventExecuteWhenInvalid = true)
            : base(isExecutableWhenFormClosed)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.canExecute = canExecute;
            this.preventExecuteWhenInvalid = preventExecuteWhenInvalid;
        }

        public override bool CanExecute(object parameter) => canExecute == null || canExecute(CastParameter<T>(parameter));

        public override void Execute(object parameter)
        {
            var value = CastParameter<T>(parameter);
            if (!preventExecuteWhenInvalid || canExecute == null || canExecute(value))
                execute(value);
        }
    }

    /// <summary>
    /// A command running an asynchronous operation. It cannot be executed again while the operation runs.
    /// </summary>
    public class AsyncCommand<T> : CommandBase
    {
        private readonly Func<T, Task> execute;
        private readonly Func<T, bool> canExecute;
        private bool isExecuting;

        public AsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null, bool isExecutableWhenFormClosed = true, bool continueOnCallerContext = false)
            : base(isExecutableWhenFormClosed)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.canExecute = canExecute;
            ContinueOnCallerContext = continueOnCallerContext;
        }

        /// <summary>When handled, an exception of the operation is passed here instead of being thrown.</summary>
        public event Action<Exception> Failed;

        /// <summary>When false (the default) the code after the operation may run on any thread.</summary>
        public bool ContinueOnCallerContext { get; set; }

        public bool IsExecuting
        {
            get => isExecuting;
            private set
            {
                isExecuting = value;
                RaiseCanExecuteChanged();
            }
        }

        public override bool CanExecute(object parameter) => !IsExecuting && (canExecute == null || canExecute(CastParameter<T>(parameter)));

        public override async void Execute(object parameter)
        {
            await ExecuteAsync(parameter);
        }

        public async Task ExecuteAsync(object parameter)
        {
            if (!CanExecute(parameter))
                return;
            var context = SynchronizationContext.Current;
            IsExecuting = true;
            try
            {
                await execute(CastParameter<T>(parameter)).ConfigureAwait(ContinueOnCallerContext);
            }
            catch (Exception ex) when (Failed != null)
            {
                Failed(ex);
            }
            finally
            {
                // The command state belongs to the caller's (UI) thread.
                if (context == null || SynchronizationContext.Current == context)
                    IsExecuting = false;
                else
                    context.Post(_ => IsExecuting = false, null);
            }
        }
    }

    /// <summary>A parameterless asynchronous command.</summary>
    public class AsyncCommand : AsyncCommand<object>
    {
        public AsyncCommand(Func<Task> execute, Func<bool> canExecute = null, bool isExecutableWhenFormClosed = true, bool continueOnCallerContext = false)
            : base(_ => execute(), canExecute == null ? null : _ => canExecute(), isExecutableWhenFormClosed, continueOnCallerContext)
        {
        }

        /// <summary>A command that may always run; continueOnCallerContext as in ContinueOnCallerContext.</summary>
        public AsyncCommand(Func<Task> execute, bool isExecutableWhenFormClosed, bool continueOnCallerContext)
            : this(execute, null, isExecutableWhenFormClosed)
        {
            ContinueOnCallerContext = continueOnCallerContext;
        }
    }
}
