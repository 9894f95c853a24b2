using System.Windows.Input;

namespace Melnotro.Edp.Search.Common.Interfaces.PartRequest
{
    /// <summary>
    /// The commands a search panel offers on a found part (by name), with whether each may run.
    /// </summary>
    public interface IPartRequestCommandsProvider
    {
        void AssignCommand(string name, ICommand command, bool canExecute = true);

        void ResetCache();
    }
}
