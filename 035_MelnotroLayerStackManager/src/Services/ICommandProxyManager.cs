/*
 * Declares a registry of System.Windows.Input ICommand objects keyed by string name, with an
 * optional state dictionary for each command. Callers can unregister commands, check registration,
 * and execute commands or query can-execute by name, with parameters defaulting to null.
 */
using System.Collections.Generic;
using System.Windows.Input;

// ReSharper disable once CheckNamespace
namespace Melnotro.LayerStackManager.Services
{
    public interface ICommandProxyManager
    {
        void RegisterCommand(string commandName, ICommand command);

        void UnRegisterCommand(string commandName);

        /// <summary>
        /// This overload also stores a state dictionary, which GetCommandState returns later.
        /// </summary>
        void RegisterCommand(string commandName, ICommand command, Dictionary<string, object> state);

        Dictionary<string, object> GetCommandState(string commandName);

        bool IsCommandRegistred(string commandName);

        void ExecuteCommand(string commandName, object parameters = null);

        bool CanExecuteCommand(string commandName, object parameters = null);
    }
}
