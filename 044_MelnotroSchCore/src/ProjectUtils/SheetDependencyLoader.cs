/*
 * Loads Device and Managed sheets on demand for the analyzer, one name at a time. It takes the
 * first matching path in the given folders, loads that content through the sheet content loader
 * and records each successful load in a lazily created map, so later requests for the same name
 * return null. The analyzer reads that map at the end of its run to learn which sheets to add.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Base.Settings;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Interfaces;
using Melnotro.Sch.Data.Project.Project;
using Melnotro.Sch.Core.ProjectUtils.DataFile;
using NLog;

namespace Melnotro.Sch.Core.ProjectUtils
{
    /// <summary>
    /// Loads Device/Managed sheets referred to by sheet symbols which are not loaded yet.
    /// </summary>
    internal class SheetDependencyLoader
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly IReadOnlyDictionary<string, SchematicData> loadedLinkedSheets;
        private readonly ISheetContentLoader sheetContentLoader;
        private readonly ICollection<DocumentOptions> documentsOptions;
        private readonly IIdGenerator idGenerator;
        private Dictionary<string, SchematicData> newlyLoadedLinkedSheets;

        public SheetDependencyLoader(IReadOnlyDictionary<string, SchematicData> loadedLinkedSheets,
                                     ISheetContentLoader sheetContentLoader,
                                     ICollection<DocumentOptions> documentsOptions,
                                     IIdGenerator idGenerator)
        {
            this.loadedLinkedSheets = loadedLinkedSheets;
            this.sheetContentLoader = sheetContentLoader;
            this.documentsOptions = documentsOptions;
            this.idGenerator = idGenerator;
        }

        /// <summary>
        /// Loads Device/Managed sheet schematic for appropriate Sheet Symbol, for which linked sheet with
        /// <paramref name="linkedSheetName"/> was not found in any document of the project.
        /// </summary>
        public SchematicData LoadLinkedSheetIfRequired(string linkedSheetName, IEnumerable<SheetFolderInfo> linkedSheetsPaths)
        {
            // Returns null without searching when no content loader was given or the name is
            // already known, whether it was pre-loaded or loaded earlier in this run.
            if (sheetContentLoader != null && !Contains(linkedSheetName))
            {
                // Only the first path that FindSheetPaths yields is tried, even if loading it
                // fails.
                var availableSheetPath = ProjectUtils.FindSheetPaths(linkedSheetName, linkedSheetsPaths, documentsOptions).FirstOrDefault();
                if (availableSheetPath != null)
                {
                    DocumentContent documentContent = sheetContentLoader.LoadSheet(availableSheetPath, idGenerator);
                    // A failed load is not recorded, so a later request for the same name searches
                    // and loads again; the content's schematic is returned either way.
                    if (documentContent.Loaded)
                    {
                        Add(linkedSheetName, documentContent.Schematic);
                    }
                    Logger.Info("Loading Device/Managed Sheet: {0} ({1})", availableSheetPath, documentContent.Loaded);
                    return documentContent.Schematic;
                }
            }
            return null;
        }

        /// <remarks>
        /// It's not enough to rely whether any sheet was loaded using SheetContentLoader, which can be null.
        /// </remarks>
        public bool HasLoadedAnyLinkedSheets()
        {
            // Comparing a null count with zero gives false, so a missing map means nothing was
            // loaded.
            return newlyLoadedLinkedSheets?.Count > 0;
        }

        public IEnumerable<SchematicData> GetLinkedSheetsLoadedByLoader()
        {
            return newlyLoadedLinkedSheets?.Values ?? Enumerable.Empty<SchematicData>();
        }

        private bool Contains(string linkedSheetName)
        {
            return loadedLinkedSheets.ContainsKey(linkedSheetName) || (newlyLoadedLinkedSheets != null && newlyLoadedLinkedSheets.ContainsKey(linkedSheetName));
        }

        private void Add(string linkedSheetName, SchematicData linkedSheetSchematic)
        {
            // Initialized lazily because it's presence is rare.
            if (newlyLoadedLinkedSheets == null)
            {
                newlyLoadedLinkedSheets = new Dictionary<string, SchematicData>();
            }
            // LoadLinkedSheetIfRequired checks Contains before loading, so each name is stored
            // once per run.
            newlyLoadedLinkedSheets[linkedSheetName] = linkedSheetSchematic;
        }
    }
}
