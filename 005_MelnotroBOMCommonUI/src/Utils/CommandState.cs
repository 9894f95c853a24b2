/*
 * Holds an immutable pair: whether a command may run and the header text to show. NotAvailable
 * builds a disabled state, optionally with a header.
 */
namespace Melnotro.BOM.Common.UI.Utils
{
    public class CommandState
    {
        public bool CanExecute { get; }
        public string Header { get; }

        public static CommandState NotAvailable(string header = null)
        {
            return new CommandState(false, header);
        }

        public CommandState(bool canExecute, string header)
        {
            CanExecute = canExecute;
            Header = header;
        }
    }
}
