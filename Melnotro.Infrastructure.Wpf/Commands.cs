using System;

namespace Melnotro.Infrastructure.Wpf.Commands
{
    /// <summary>The application framework's parameterless command (the control library's command).</summary>
    public class SimpleCommand : Melnotro.Controls.Wpf.SimpleCommand
    {
        public SimpleCommand(Action execute, Func<bool> canExecute = null)
            : base(execute, canExecute)
        {
        }
    }

    /// <summary>The application framework's command with a typed parameter (the control library's command).</summary>
    public class RelayCommand<T> : Melnotro.Controls.Wpf.RelayCommand<T>
    {
        public RelayCommand(Action<T> execute, Func<T, bool> canExecute = null)
            : base(execute, canExecute)
        {
        }
    }
}
