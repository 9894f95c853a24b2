/*
 * Resolves component part definitions from libraries and caches them. It keeps two
 * case-insensitive maps. One maps library file name to path, seeded from the component service's
 * local libraries and the project's library documents. The other maps a library path to its parts,
 * keyed by design item id. TryGetComponent asks the variant library cache first, then resolves a
 * path via GetCorrectLibraryFilePath. It then loads a missing part through the schematic server or
 * by importing the file, and caches it only on success. RemoveLibrary drops both the name and that
 * path's cached parts.
 */
namespace Melnotro.Sch.Core.Model
{
    using Base.Utils;

    using NLog;

    using RT_Library;
    using RT_SchDataModel;

    using SCHInterfaces;

    using Rt_Schematic;

    using InterfaceProviders;

    using Melnotro.Edp.Interfaces.ComponentService;

    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.IO;

    using Sch.Core;
    using Sch.Base.Settings;

    using Design;
    using DesignUtils;
    using Data.Project.Project;

    using Utils;

    public class LibraryCache
    {
        /// <summary>
        /// Consulted before any file library in TryGetComponent; ReloadVariantLibrary reloads it.
        /// </summary>
        private readonly VariantLibraryCache variantLibraryCache;

        private readonly string projectFolderPath;

        private readonly string defaultLibraryPath;

        /// <summary>
        /// file paths to libraries
        /// </summary>
        private readonly ConcurrentDictionary<string, IDictionary<string, PartDefinition>> libraryComponents =
            new ConcurrentDictionary<string, IDictionary<string, PartDefinition>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// key = local filename, value = file path to library
        /// </summary>
        private readonly ConcurrentDictionary<string, string> libraryPaths =
            new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public LibraryCache(string projectPath, Data.Project.Project.ProjectOptions options)
        {
            variantLibraryCache = new VariantLibraryCache(projectPath);
            projectFolderPath = Path.GetDirectoryName(projectPath);
            // Empty when no IGlobalSettings is registered; default-folder lookups then combine an
            // empty folder with the library name.
            defaultLibraryPath = IoCProvider.ResolveOptional<IGlobalSettings>()?.GetDefaultLibraryPath() ?? string.Empty;

            // Local libraries are registered before project documents, and AddLibrary never
            // overwrites, so a local library keeps its path when a project document has the same
            // file name.
            foreach (var library in IoCProvider.Resolve<IComponentServiceProvider>().GetLocalLibraries())
            {
                AddLibrary(library.Name, library.LibraryData.FilePath());
            }

            foreach (var documentOption in options.GetDocumentsOptions())
            {
                AddLibrary(documentOption.DocumentFullPath);
            }
        }

        public void AddLibrary(string libraryFullPath)
        {                        
            // Only schematic, database and integrated library files are registered; other
            // documents are ignored.
            if (libraryFullPath.IsSchLibraryFile() || libraryFullPath.IsDbLibraryFile() || libraryFullPath.IsIntegratedLibrary())
            {
                string name = PathHelper.GetFileName(libraryFullPath);
                AddLibrary(name, libraryFullPath);
            }
        }

        private void AddLibrary(string libraryName, string filePath)
        {
            // TryAdd keeps the first path for a name; a later path with the same file name is
            // silently ignored.
            libraryPaths.TryAdd(libraryName, filePath);
        }

        public void RemoveLibrary(string libraryFullPath)
        {
            var libraryName = PathHelper.GetFileName(libraryFullPath);
            // Removes only if the registered path is this exact file, so removing a different file
            // that shares the name leaves the entry.
            if (libraryPaths.TryGetValue(libraryName, out var path) && string.Equals(path, libraryFullPath, StringComparison.OrdinalIgnoreCase))
            {
                libraryPaths.TryRemove(libraryName, out _);
                // Dropping the cached parts makes the next lookup for this library load them
                // again.
                libraryComponents.TryRemove(path, out _);
            }
        }

        public void ReloadVariantLibrary()
        {
            variantLibraryCache.LoadVariantLibrary();
        }

        public bool TryGetComponent(Data.Project.Project.AlternateLibraryLink altLibraryLink, out PartDefinition partDefinition)
        {
            if (variantLibraryCache.GetComponentFromVariantLibrary(altLibraryLink, out partDefinition))
            {
                return true;
            }

            var libraryName = altLibraryLink.SourceLibraryName;
            if (!GetCorrectLibraryFilePath(libraryName, altLibraryLink.VaultGuid, out var libraryPath))
            {
                partDefinition = null;
                return false;
            }

            var libraryCache = GetLibraryCache(libraryPath);

            var designItemId = altLibraryLink.DesignItemId;            
            // A cached part skips all file and server access.
            if (!libraryCache.TryGetValue(designItemId, out partDefinition))
            {
                if (File.Exists(libraryPath))
                {
                    // Integrated and database libraries are loaded through the schematic server by
                    // file path instead of being imported.
                    if (libraryName.IsIntegratedLibrary() || libraryName.IsDbLibraryFile())
                    {
                        partDefinition = GetComponentFromSchServer(TLibIdentifierKind.eLibFilePath, libraryPath, designItemId);
                    }
                    else if (SchDataModelAccess.ImportComponent(libraryPath, designItemId, out partDefinition))
                    {
                        // The imported part's data receives the link's design item id, library
                        // name and database table name.
                        var schData = partDefinition.SchData;
                        schData.SetDesignItemId(designItemId);
                        schData.SetSourceLibraryName(libraryName);
                        schData.SetDatabaseTableName(altLibraryLink.DatabaseTableName);
                    }
                    else
                    {
                        // A failed import returns false without logging or caching, so the next
                        // call tries again.
                        return false;
                    }
                }
                else if (altLibraryLink.IsLinkedToVault())
                {
                    // For vault links the library name is the identifier, since
                    // GetCorrectLibraryFilePath stored the bare name as the path.
                    partDefinition = GetComponentFromSchServer(TLibIdentifierKind.eLibVaultLocalCmpRevId, libraryName, designItemId);
                }
                else
                {
                    Logger.Warn($"Library not found: {libraryPath}");
                    return false;
                }

                if (partDefinition == null)
                {
                    Logger.Warn($"Problem with loading component: {libraryPath}/{designItemId}");
                    return false;
                }

                // Only non-null parts reach the cache.
                libraryCache[designItemId] = partDefinition;
            }

            return true;
        }

        /// <summary>
        /// Creates one inner dictionary per path on first use; GetOrAdd keeps a single dictionary
        /// per path even under concurrent calls.
        /// </summary>
        private IDictionary<string, PartDefinition> GetLibraryCache(string libraryPath) =>
            libraryComponents.GetOrAdd(libraryPath,
                _ => new ConcurrentDictionary<string, PartDefinition>(StringComparer.OrdinalIgnoreCase));

        /// <summary>
        /// Resolution order: the registered path; the bare name when vaultGuid is non-empty; the
        /// default library folder if the file exists there; otherwise the project folder. Any
        /// resolved path is registered for later calls. Example: "Parts.SchLib" absent from the
        /// default folder resolves to the project folder path and returns true even if that file
        /// does not exist; TryGetComponent then finds File.Exists false.
        /// </summary>
        public bool GetCorrectLibraryFilePath(string libraryName, string vaultGuid, out string libraryPath)
        {
            if (!libraryPaths.TryGetValue(libraryName, out libraryPath))
            {
                if (vaultGuid.Length != 0)
                {
                    // for vault libraries, since we cannot know the file path yet,
                    // so just save the name for now, it should simpler to handle later
                    libraryPath = libraryName;
                    libraryPaths.TryAdd(libraryName, libraryPath);
                    return true;
                }

                libraryPath = PathHelper.CombineNoChecks(defaultLibraryPath, libraryName);

                if (!FileHelper.IsValidPath(libraryPath) || !File.Exists(libraryPath))
                {
                    libraryPath = PathHelper.CombineNoChecks(projectFolderPath, libraryName);

                    if (!FileHelper.IsValidPath(libraryPath))
                    {
                        return false;
                    }
                }

                libraryPaths.TryAdd(libraryName, libraryPath);
            }

            return true;
        }

        private PartDefinition GetComponentFromSchServer(TLibIdentifierKind libIdentifierKind, string libraryIdentifier, string designItemId)
        {
            PartDefinition partDefinition = null;
            // partDefinition is assigned inside the delegate run on the main context. It stays
            // null when no server is available, or when the loaded object is not a graphical
            // object carrying component data.
            ContextSwitcher.MainContextSync(() =>
            {
                if (ApplicationUtils.GetSchServer() is ISch_ServerInterface server)
                {
                    using (var wrappedLibComp = new ComWrapperExt<ISch_Component>(
                        server.LoadComponent(libIdentifierKind, libraryIdentifier, designItemId), server))
                    {
                        if (wrappedLibComp.Value is IGraphicalObject libraryComponent)
                        {
                            if (libraryComponent.GetSchDataContainer() is ISchDataComponent componentSchData)
                            {
                                partDefinition = ModelBuilder.BuildPartDefinition(componentSchData);
                            }
                        }
                    }
                }
            });

            return partDefinition;
        }

        /// <summary>
        /// Reads the registered names only and does not run the resolution that
        /// GetCorrectLibraryFilePath performs.
        /// </summary>
        public bool TryGetLibraryPath(string libraryName, out string libraryPath)
        {
            return libraryPaths.TryGetValue(libraryName, out libraryPath);
        }

        #region Logger

        private readonly static Logger Logger = LogManager.GetCurrentClassLogger();

        #endregion
    }
}
