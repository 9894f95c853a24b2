/*
 * Exposes a command that scrolls using an integer argument.
 */
using DevExpress.Mvvm;

namespace Melnotro.ActiveBOM.Server.Views
{
    public interface IScrollable
    {
        ICommand<int> ScrollCommand { get; }
    }
}
