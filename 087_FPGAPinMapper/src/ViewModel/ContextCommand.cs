/*
 * Defines the context-menu items for the pin table. Each item is a caption plus an optional
 * command, and two subclasses add a separator and a sync-status action.
 */
using Melnotro.Controls.Wpf;
using System;
using System.Windows.Input;

namespace FPGA.PinMapper.ViewModel
{
    public class ContextCommand
    {
        public ContextCommand(string caption, Action<ContextCommand> action)
        {
            Caption = caption;
            // A null action leaves Command null, which the separator relies on. Otherwise the
            // command ignores its parameter and passes this item to the action.
            Command = action == null ? null : new RelayCommand<object>(obj => action(this));
        }

        public string Caption { get; }

        public ICommand Command { get; }
    }

    public class ContextCommandSeperator : ContextCommand
    {
        public ContextCommandSeperator() : base("-", null)
        {
        }
    }

    public class SetStatusCommand : ContextCommand
    {
        public SetStatusCommand(string caption, Action<ContextCommand> action, SetStatusAction status) : base(caption, action)
        {
            Status = status;
        }

        public SetStatusAction Status { get; }
    }
}
