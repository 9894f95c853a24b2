/*
 * Works out which Device and Managed sheets the project still needs and which must be newly
 * loaded. It walks every schematic's device and managed sheet symbols. A linked name that the
 * schematics collection holds is marked used; any other name goes to a SheetDependencyLoader,
 * which may load it from the device or managed folders, and a sheet loaded that way is then walked
 * in the same manner. Names never marked form the removal list, the loader's sheets form the
 * addition list, and both are applied to the loaded set to give the returned dictionary. Each
 * analyzer serves one run, because its unused-name set is consumed as the walk goes.
 */
using System.Collections.Generic;
using Melnotro.Sch.Base.Settings;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Design.Project;
using Melnotro.Sch.Core.Interfaces;
using Melnotro.Sch.Core.ProjectUtils.DataFile;
using Melnotro.Sch.Data.Project.Project;
using NLog;
using Rt_Schematic;

namespace Melnotro.Sch.Core.ProjectUtils
{
    /// <summary>
    /// Analyzes which Device/Managed sheets schematics are linked to.
    /// Device/Managed sheets should be removed from project schematics when they are not linked to any schematic.
    /// </summary>
    public class DeviceManagedSheetsAnalyzer
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Shared empty result, so the common no-change case allocates no list.
        /// </summary>
        private static readonly IReadOnlyList<SchematicData> EmptyDeviceManagedSheets = new List<SchematicData>();

        private readonly IReadOnlyDictionary<string, SchematicData> loadedDeviceManagedSheets;
        private readonly SchematicsCollection schematics;
        private readonly IReadOnlyList<SheetFolderInfo> deviceSheetsPaths;
        private readonly IReadOnlyList<SheetFolderInfo> managedSheetsPaths;
        private readonly SheetDependencyLoader sheetDependencyLoader;

        /// <summary>
        /// Set of loaded Device/Managed sheets. Its elements are gradually removed when each of the sheet symbols is analyzed.
        /// </summary>
        private readonly HashSet<string> unusedDeviceManagedSheetsNames;

        /// <summary>
        /// Starts the unused set with every loaded sheet name, and the walk removes names as
        /// symbols mention them.
        /// </summary>
        private DeviceManagedSheetsAnalyzer(IReadOnlyDictionary<string, SchematicData> loadedDeviceManagedSheets,
                                            SchematicsCollection schematics,
                                            IReadOnlyList<SheetFolderInfo> deviceSheetsPaths,
                                            IReadOnlyList<SheetFolderInfo> managedSheetsPaths,
                                            ISheetContentLoader sheetContentLoader,
                                            ICollection<DocumentOptions> documentsOptions,
                                            IIdGenerator idGenerator)
        {
            this.loadedDeviceManagedSheets = loadedDeviceManagedSheets;
            this.schematics = schematics;
            this.deviceSheetsPaths = deviceSheetsPaths;
            this.managedSheetsPaths = managedSheetsPaths;
            sheetDependencyLoader = new SheetDependencyLoader(loadedDeviceManagedSheets, sheetContentLoader, documentsOptions, idGenerator);
            unusedDeviceManagedSheetsNames = new HashSet<string>(loadedDeviceManagedSheets.Keys);
        }

        /// <summary>
        /// Example: loaded sheets A and B, schematics holding A, and one device-sheet symbol
        /// linking A and C. A is marked used and C is loaded from the device paths, so the remove
        /// list is [B], the add list is [C] and the result holds A and C.
        /// </summary>
        public static IReadOnlyDictionary<string, SchematicData> Analyze(
            IReadOnlyDictionary<string, SchematicData> loadedDeviceManagedSheets,
            SchematicsCollection schematics,
            IReadOnlyList<SheetFolderInfo> deviceSheetsPaths,
            IReadOnlyList<SheetFolderInfo> managedSheetsPaths,
            ISheetContentLoader sheetContentLoader,
            ICollection<DocumentOptions> documentsOptions,
            IIdGenerator idGenerator,
            out IReadOnlyList<SchematicData> deviceManagedSheetsToRemove,
            out IReadOnlyList<SchematicData> deviceManagedSheetsToAdd)
        {
            var analyzer = new DeviceManagedSheetsAnalyzer(loadedDeviceManagedSheets, schematics, deviceSheetsPaths, managedSheetsPaths, sheetContentLoader, documentsOptions, idGenerator);
            return analyzer.Analyze(out deviceManagedSheetsToRemove, out deviceManagedSheetsToAdd);
        }

        /// <summary>
        /// Both lists are built only after every schematic is walked, because a sheet counts as
        /// unused only when no symbol anywhere names it.
        /// </summary>
        private IReadOnlyDictionary<string, SchematicData> Analyze(out IReadOnlyList<SchematicData> deviceManagedSheetsToRemove, out IReadOnlyList<SchematicData> deviceManagedSheetsToAdd)
        {
            foreach (SchematicData schematic in schematics.Values)
            {
                AnalyzeSingleSchematic(schematic);
            }

            deviceManagedSheetsToRemove = GetDeviceManagedSheetsToRemove();
            deviceManagedSheetsToAdd = GetDeviceManagedSheetsToAdd();

            return GetLoadedDeviceManagedSheetsInFinalForm(deviceManagedSheetsToRemove, deviceManagedSheetsToAdd);
        }

        private void AnalyzeSingleSchematic(SchematicData schematic)
        {
            var sheetSymbols = schematic.GetSheetSymbols();
            foreach (SheetSymbol sheetSymbol in sheetSymbols)
            {
                TSheetSymbolType sheetSymbolType = sheetSymbol.SchData.GetSymbolType();
                // The names of normal sheet symbols are never checked against the unused set.
                if (sheetSymbolType == TSheetSymbolType.TSheetSymbolType_Normal)
                {
                    continue;
                }
                var symbolName = sheetSymbol.GetSymbolSchematicNames();
                foreach (string schematicName in symbolName)
                {
                    // A name that the schematics collection holds counts as used and is not
                    // loaded.
                    if (schematics.Contains(schematicName))
                    {
                        // Removing a name twice does nothing, so repeated references are harmless.
                        unusedDeviceManagedSheetsNames.Remove(schematicName);
                    }
                    else
                    {
                        // The loader returns null for names it already holds, which stops a sheet
                        // that links back to itself or to an earlier sheet from being loaded and
                        // walked again.
                        SchematicData deviceManagedSheet = LoadDeviceManagedSheetIfRequired(schematicName, sheetSymbolType);
                        if (deviceManagedSheet != null)
                        {
                            AnalyzeSingleSchematic(deviceManagedSheet);
                        }
                    }
                }
            }
        }

        private SchematicData LoadDeviceManagedSheetIfRequired(string schematicName, TSheetSymbolType sheetSymbolType)
        {
            SchematicData linkedSheetSchematic = null;
            // Any other symbol type is logged and yields null, so the caller skips it.
            switch (sheetSymbolType)
            {
                case TSheetSymbolType.TSheetSymbolType_DeviceSheet:
                    linkedSheetSchematic = sheetDependencyLoader.LoadLinkedSheetIfRequired(schematicName, deviceSheetsPaths);
                    break;
                case TSheetSymbolType.TSheetSymbolType_ManagedSheet:
                    linkedSheetSchematic = sheetDependencyLoader.LoadLinkedSheetIfRequired(schematicName, managedSheetsPaths);
                    break;
                default:
                    Logger.Error($"Unhandled TSheetSymbolType value: {sheetSymbolType}.");
                    break;
            }
            return linkedSheetSchematic;
        }

        private IReadOnlyList<SchematicData> GetDeviceManagedSheetsToRemove()
        {
            if (unusedDeviceManagedSheetsNames.Count == 0)
            {
                return EmptyDeviceManagedSheets;
            }

            var deviceManagedSheetsToRemove = new List<SchematicData>();

            foreach (string unusedDeviceManagedSheetName in unusedDeviceManagedSheetsNames)
            {
                // The lookup cannot miss: the set was filled from this dictionary's keys and only
                // shrinks.
                deviceManagedSheetsToRemove.Add(loadedDeviceManagedSheets[unusedDeviceManagedSheetName]);
            }
            return deviceManagedSheetsToRemove;
        }

        private IReadOnlyList<SchematicData> GetDeviceManagedSheetsToAdd()
        {
            if (sheetDependencyLoader.HasLoadedAnyLinkedSheets())
            {
                // Copied into a new list so the result does not depend on the loader's dictionary.
                return new List<SchematicData>(sheetDependencyLoader.GetLinkedSheetsLoadedByLoader());
            }
            return EmptyDeviceManagedSheets;
        }

        private IReadOnlyDictionary<string, SchematicData> GetLoadedDeviceManagedSheetsInFinalForm(IReadOnlyList<SchematicData> deviceManagedSheetsToRemove, IReadOnlyList<SchematicData> deviceManagedSheetsToAdd)
        {
            // The caller's own instance comes back, not a copy.
            if (deviceManagedSheetsToRemove.Count == 0 && deviceManagedSheetsToAdd.Count == 0)
            {
                // never edited
                return loadedDeviceManagedSheets;
            }

            // Names compare ignoring case, so removal by GetName finds a key that differs only in
            // letter case; Add throws if an added sheet's name is already present under that
            // comparison.
            var deviceManagedSheetsDictionary = new Dictionary<string, SchematicData>(System.StringComparer.OrdinalIgnoreCase);

            foreach (var deviceManagedSchematic in loadedDeviceManagedSheets)
            {
                deviceManagedSheetsDictionary.Add(deviceManagedSchematic.Key, deviceManagedSchematic.Value);
            }
            foreach (var deviceManagedSchematic in deviceManagedSheetsToRemove)
            {
                deviceManagedSheetsDictionary.Remove(deviceManagedSchematic.GetName());
            }
            foreach (var deviceManagedSchematic in deviceManagedSheetsToAdd)
            {
                deviceManagedSheetsDictionary.Add(deviceManagedSchematic.GetName(), deviceManagedSchematic);
            }
            return deviceManagedSheetsDictionary;
        }
    }
}
