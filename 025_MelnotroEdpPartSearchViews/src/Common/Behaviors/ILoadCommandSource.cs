/*
 * Exposes the command and parameter that a loading behavior executes.
 */
using System.Windows.Input;

namespace Melnotro.Edp.PartSearch.Views.Common.Behaviors
{
    public interface ILoadCommandSource
    {
        ICommand Command { get; }

        object CommandParameter { get; }
    }
}
