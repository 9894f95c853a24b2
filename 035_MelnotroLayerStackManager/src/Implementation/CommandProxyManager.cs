/*
 * Keeps a name-keyed registry of ICommand instances, each optionally paired with a state
 * dictionary, so callers can run or query a command by its string name without holding a reference
 * to it. Registration is first-wins: a name that is already present is ignored, and its state is
 * not replaced. Executing or querying an unknown name does nothing or returns false.
 * UnRegisterCommand drops both the command and its state, so the name can be registered again.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Implementation
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class CommandProxyManager : ICommandProxyManager
    {
        /// <summary>
        /// Holds one command per name; the dictionary uses the default string comparer, so names
        /// are case-sensitive and a null name throws.
        /// </summary>
        private readonly Dictionary<string, ICommand> registeredCommand;
        /// <summary>
        /// Holds the state for each name. Only the three-argument RegisterCommand fills it, so a
        /// command registered without state has no entry here.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, object>> registredCommandState;
        /// <summary>
        /// The lookup keys are these string values, not the constant names, so registering and
        /// executing must use the same value.
        /// </summary>
        public static class Commands
        {
            public const string ShowVisualizationCommand = "Visualization";
            public const string ExportCsvCommand = "ExportCsv";
            public const string ExportToSimbeorCommand = "ExportToSimbeor";
            public const string EditTableSettingsCommand = "EditTableSettings";
            public const string OpenMaterialLibraryCommand = "OpenMaterialLibrary";
            public const string EnableFeatureCommand = "EnableFeature";
            public const string ChangeMeasurementUnitsCommand = "ChangeMeasurementUnits";
            public const string LayerUpCommand = "LayerUp";
            public const string LayerDownCommand = "LayerDown";
            public const string LayerAddCommand = "LayerAdd";
            public const string LayerDeleteCommand = "LayerDelete";
            public const string SaveCommand = "Save";
            public const string SaveToFileSilentCommand = "SaveToFileSilent";
            public const string SaveToFileCommand = "SaveToFile";
            public const string SaveToVaultCommand = "SaveToVault";
            public const string OpenFromVaultCommand = "OpenFromVault";
            public const string OpenFromFileCommand = "OpenFromFile";
            public const string OpenPresetCommand = "OpenPresetCommand";
            public const string CreateViaTypesFromViasCommand = "CreateViaTypesFromViasCommand";
        }

        public CommandProxyManager()
        {
            registeredCommand = new Dictionary<string, ICommand>();
            registredCommandState = new Dictionary<string, Dictionary<string, object>>();
        }

        public void RegisterCommand(string commandName, ICommand command)
        {
            // Skipping an existing name keeps the first registration; to replace a command, call
            // UnRegisterCommand first.
            if (!registeredCommand.ContainsKey(commandName))
            {
                registeredCommand.Add(commandName, command);
            }
        }

        public void UnRegisterCommand(string commandName)
        {
            if (registeredCommand.ContainsKey(commandName))
            {
                registeredCommand.Remove(commandName);
            }

            if (registredCommandState.ContainsKey(commandName))
            {
                registredCommandState.Remove(commandName);
            }
        }

        public void RegisterCommand(string commandName, ICommand command, Dictionary<string, object> state)
        {
            // The state is added only together with a new command, so a duplicate name leaves both
            // the old command and its old state in place.
            if (!registeredCommand.ContainsKey(commandName))
            {
                registeredCommand.Add(commandName, command);
                registredCommandState.Add(commandName, state);
            }
        }

        public bool IsCommandRegistred(string commandName)
        {
            return registeredCommand.ContainsKey(commandName);
        }

        public void ExecuteCommand(string commandName, object parameters)
        {
            if (registeredCommand.ContainsKey(commandName))
            {
                // A null command may be stored, and the null-conditional call turns executing it
                // into a no-op.
                registeredCommand[commandName]?.Execute(parameters);
            }
        }

        public bool CanExecuteCommand(string commandName, object parameters)
        {
            if (registeredCommand.ContainsKey(commandName))
            {
                // Unknown names and null commands both report false.
                return registeredCommand[commandName]?.CanExecute(parameters) ?? false;
            }

            return false;
        }

        public Dictionary<string, object> GetCommandState(string commandName)
        {
            // Returns the stored dictionary itself, so changes made by one caller are seen by
            // later callers. Returns null when no state was registered for the name.
            if (registredCommandState.ContainsKey(commandName))
            {
                return registredCommandState[commandName];
            }

            return null;
        }
    }
}
