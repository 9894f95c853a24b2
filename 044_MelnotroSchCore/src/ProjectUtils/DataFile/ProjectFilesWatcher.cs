using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.Data.Project;
using Project = Melnotro.Sch.Data.Project.Project;
using NLog;

namespace Melnotro.Sch.Core.ProjectUtils.DataFile
{
    /// <summary>
    /// Watches the project directory tree plus every folder outside it that holds a listed sheet,
    /// and feeds changes back into the parent watcher. Events arrive on thread-pool threads, so the
    /// refresh work runs off the UI thread.
    /// </summary>
    public class ProjectFilesWatcher : IDisposable
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly ProjectChangesWatcher projectChangesWatcher;
        private FileSystemWatcher fileSystemWatcher;
        /// <summary>
        /// One watcher per distinct outside folder; folders inside the project tree are already
        /// covered by the recursive main watcher.
        /// </summary>
        private List<FileSystemWatcher> watchersForOthersDoc;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="projectChangesWatcher">The parent watcher</param>
        public ProjectFilesWatcher(ProjectChangesWatcher projectChangesWatcher)
        {
            this.projectChangesWatcher = projectChangesWatcher;
            var projFilePath = projectChangesWatcher.GetProjectData().ProjectFilePath;
            // Either watcher may be null or empty if the path is invalid; Start and the error
            // handlers rely on EnableWatcher's null check.
            fileSystemWatcher = CreateFileSystemWatcherForMainDir(projFilePath);
            watchersForOthersDoc = CreateWatchersForOtherSchDocs(projFilePath);
        }

        /// <summary>
        /// Start file system watchers
        /// </summary>
        public void Start()
        {
            // Watchers are built in the constructor but only raise events from here, so the parent
            // can finish setting up before the first callback.
            EnableWatcher(fileSystemWatcher);
            foreach (FileSystemWatcher watcher in watchersForOthersDoc)
            {
                EnableWatcher(watcher);
            }
        }

        /// <summary>
        /// Enable the provided watcher
        /// </summary>
        /// <param name="watcher">The watcher to enable</param>
        private static void EnableWatcher(FileSystemWatcher watcher)
        {
            if (watcher != null)
            {
                try
                {
                    // Enabling can throw when the directory has vanished or is unreachable; the
                    // error is logged so one bad folder does not stop the rest from starting.
                    watcher.EnableRaisingEvents = true;
                }
                catch (Exception exception)
                {
                    Logger.Error(exception);
                }
            }
        }

        /// <summary>
        /// Update the project by adding or removing schematic sheets
        /// when an external project makes a change to the project file
        /// </summary>
        /// <param name="changedFilePath">The full path to the changed file</param>
        /// <param name="projectChangesWatcher">The parent watcher</param>
        private static void RefreshProjectFile(string changedFilePath, ProjectChangesWatcher projectChangesWatcher)
        {
            try
            {
                // The main watcher reports every file under the project tree, so anything other
                // than the project file itself is ignored here.
                if (!changedFilePath.Equals(projectChangesWatcher.GetProjectData().ProjectFilePath, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }

                var projectData = projectChangesWatcher.GetProjectData();
                var projectInfoProvider = new FileProjectInfoProvider(changedFilePath);
                var documentInfoList = projectInfoProvider.GetDocumentInfoList();
                // Remove deleted schematic sheets
                var schematicDataItems = projectData.Schematics.Values.ToList();
                foreach (var schematic in schematicDataItems)
                {
                    // Only loaded sheets are dropped, and device sheets are kept even though the
                    // project file does not list them.
                    if (schematic.State == Melnotro.Sch.Interfaces.Design.SchematicDataState.Loaded
                        && !documentInfoList.Any(r => r.FullPath.Equals(schematic.GetFilePath(), StringComparison.OrdinalIgnoreCase))
                        && !schematic.IsDeviceSheet)
                    {
                        projectData.RemoveSchematic(schematic);
                    }
                }
                // Add new schematic sheets
                foreach (var documentInfo in documentInfoList)
                {
                    // A sheet already known in any state is not reloaded; only paths absent from
                    // the snapshot are loaded as new.
                    if (!schematicDataItems.Any(r => r.GetFilePath().Equals(documentInfo.FullPath, StringComparison.OrdinalIgnoreCase)))
                    {
                        projectChangesWatcher.LoadClosedSchematicDataFromFile(documentInfo.FullPath);
                    }
                }
            }
            catch (Exception exception)
            {
                // Logged and not rethrown: this runs in a watcher event on a pool thread, where an
                // escaping exception would end the application.
                Logger.Error(exception);
            }
        }

        /// <summary>
        /// Refresh schematic data when an external project updates a schematic document (SchDoc) file
        /// </summary>
        /// <param name="changedFilePath">The full path to the changed file</param>
        /// <param name="projectChangesWatcher">The parent watcher</param>
        private static void RefreshSchematicData(string changedFilePath, ProjectChangesWatcher projectChangesWatcher)
        {
            try
            {
                // Non-sheet files (the project file, variants file and others) exit here, so every
                // event handler can call this first.
                if (!changedFilePath.IsSchematicDocument())
                {
                    return;
                }

                Logger.Info("File Changed: {0}", changedFilePath);
                var schematicData = projectChangesWatcher.GetProjectData().GetSchematicByPath(changedFilePath);
                // Sheets that are not in the project or not loaded are left alone; this path never
                // adds a sheet.
                if (schematicData != null && schematicData.State == Melnotro.Sch.Interfaces.Design.SchematicDataState.Loaded)
                {
                    // Ids from the old copy are released before reload so the reloaded objects do
                    // not collide with stale ids in the generator.
                    UniqueIdUtils.CleanupUniqueIds(projectChangesWatcher.IdGenerator, schematicData);
                    projectChangesWatcher.LoadClosedSchematicDataFromFile(schematicData.GetFilePath());
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
            }
        }

        /// <summary>
        /// The variants file sits beside the project file with "Variants" appended to its full
        /// name, e.g. "Board.PrjPcb" gives "Board.PrjPcbVariants". oldFilePath lets a rename away
        /// from that name also trigger a reload.
        /// </summary>
        private static void UpdateProjectVariants(ProjectChangesWatcher projectChangesWatcher, string changedFilePath, string oldFilePath = "")
        {
            var projectData = projectChangesWatcher.GetProjectData();
            string variantsFullPath = projectData.ProjectFilePath + "Variants";
            if (variantsFullPath.Equals(changedFilePath, StringComparison.OrdinalIgnoreCase)
                || variantsFullPath.Equals(oldFilePath, StringComparison.OrdinalIgnoreCase))
            {
                Logger.Info("Project Variants File Modified: {0}", variantsFullPath);

                var variants = new List<ProjectVariant>();
                // The current variants are copied before the library reload so they can be passed
                // back in through SetProjectVariants.
                foreach (var variant in projectData.Owner.Variants)
                {
                    variants.Add(new ProjectVariant(variant));
                }

                // The variant library is reloaded before the variants are re-applied.
                projectData.Owner.LibraryCache.ReloadVariantLibrary();
                projectData.Owner.SetProjectVariants(variants, true);
            }
        }

        /// <summary>
        /// Handle error event for file watcher in project main directory
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">Event arguments</param>
        private void OnErrorMainDir(object sender, ErrorEventArgs args)
        {
            // An error event (for example an internal buffer overflow) means events may have been
            // lost, so the watcher is rebuilt rather than reused.
            Logger.Error("ProjectFileWatcher.OnErrorMainDir", args.GetException());
            // Reset watchers
            if (fileSystemWatcher != null)
            {
                fileSystemWatcher.EnableRaisingEvents = false;
                fileSystemWatcher.Dispose();
            }
            fileSystemWatcher = CreateFileSystemWatcherForMainDir(projectChangesWatcher.GetProjectData().ProjectFilePath);
            EnableWatcher(fileSystemWatcher);
        }

        /// <summary>
        /// Handle error event for file watchers in directories which are not the project directory
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">Event arguments</param>
        private void OnErrorOtherDirs(object sender, ErrorEventArgs args)
        {
            Logger.Error("ProjectFileWatcher.OnErrorOtherDirs", args.GetException());
            // Reset watchers
            foreach (FileSystemWatcher watcher in watchersForOthersDoc)
            {
                watcher.EnableRaisingEvents = false;
                watcher.Dispose();
            }
            watchersForOthersDoc.Clear();
            watchersForOthersDoc = CreateWatchersForOtherSchDocs(projectChangesWatcher.GetProjectData().ProjectFilePath);
            foreach (FileSystemWatcher watcher in watchersForOthersDoc)
            {
                EnableWatcher(watcher);
            }
        }

        /// <summary>
        /// Create file system watcher for the project main directory
        /// </summary>
        /// <param name="projectFilePath">The project file path</param>
        /// <returns>The file system watcher</returns>
        private FileSystemWatcher CreateFileSystemWatcherForMainDir(string projectFilePath)
        {
            try
            {
                // Specify which watcher to watch - project directory
                var watcher = new FileSystemWatcher(Path.GetDirectoryName(projectFilePath) ?? string.Empty);
                // Recursive, so sheets in subfolders of the project directory need no watchers of
                // their own.
                watcher.IncludeSubdirectories = true;

                watcher.Changed += (sender, args) =>
                                   {
                                       // The order matters: the sheet is reloaded first, then the
                                       // project file's sheet list, then the variants. Each call
                                       // returns early when the path is not its own.
                                       RefreshSchematicData(args.FullPath, projectChangesWatcher);
                                       RefreshProjectFile(args.FullPath, projectChangesWatcher);
                                       UpdateProjectVariants(projectChangesWatcher, args.FullPath);
                                   };

                // A create is handled like a change because some editors save by writing a new
                // file.
                watcher.Created += (sender, args) =>
                                   {
                                       RefreshSchematicData(args.FullPath, projectChangesWatcher);
                                       UpdateProjectVariants(projectChangesWatcher, args.FullPath);
                                   };

                // A deleted sheet is not removed here; removal only happens when the project file
                // itself changes.
                watcher.Deleted += (sender, args) =>
                                   {
                                       UpdateProjectVariants(projectChangesWatcher, args.FullPath);
                                   };

                watcher.Renamed += (sender, args) =>
                                   {
                                       var oldFilePath = String.Empty;
                                       try
                                       {
                                           // OldFullPath is read inside a guard; an
                                           // ArgumentException leaves the old path empty, so only
                                           // the new path is checked for the variants file.
                                           oldFilePath = args.OldFullPath;
                                       }
                                       catch (ArgumentException exception)
                                       {
                                           Logger.Error(exception);
                                       }
                                       RefreshSchematicData(args.FullPath, projectChangesWatcher);
                                       UpdateProjectVariants(projectChangesWatcher, args.FullPath, oldFilePath);
                                   };
                
                watcher.Error += OnErrorMainDir;
                return watcher;
            }
            catch (ArgumentException exception)
            {
                Logger.Error(exception);
            }
            // Returns null when the directory path is rejected; every caller treats the watcher as
            // optional.
            return null;
        }

        /// <summary>
        /// Create file system watchers for all schematic sheets that are not in the project main directory
        /// </summary>
        /// <param name="projectFilePath">The file path of the project</param>
        /// <returns>A collection of file system watchers</returns>
        private List<FileSystemWatcher> CreateWatchersForOtherSchDocs(string projectFilePath)
        {
            var watchers = new List<FileSystemWatcher>();
            var watchedFolders = new List<string>();

            var projectProvider = new FileProjectInfoProvider(projectFilePath);
            var docInfos = projectProvider.GetDocumentInfoList();
            var projFolder = Path.GetDirectoryName(projectFilePath);

            foreach (Project.DocumentInfo docInfo in docInfos)
            {
                string folder = Path.GetDirectoryName(docInfo.FullPath);

                // First, directory must exist and be different from Project directory and also not be a subdirectory of project directory
                // Second, Also, same folder must not be re-watched (also case-insensitive version)
                if (!Directory.Exists(folder)
                    || folder.Equals(projFolder, StringComparison.OrdinalIgnoreCase)
                    || folder.IsSubdirectoryOfAnother(projFolder)
                    || watchedFolders.Contains(folder, StringComparer.OrdinalIgnoreCase))
                {
                    continue;
                }

                watchedFolders.Add(folder);
                var watcher = new FileSystemWatcher(folder);

                // No Deleted handler is attached and the project file is never checked here;
                // outside folders only trigger sheet reloads.
                watcher.Changed += (sender, args) =>
                                   {
                                       RefreshSchematicData(args.FullPath, projectChangesWatcher);
                                   };
                watcher.Renamed += (sender, args) =>
                                   {
                                       RefreshSchematicData(args.FullPath, projectChangesWatcher);
                                   };
                watcher.Created += (sender, args) =>
                                   {
                                       RefreshSchematicData(args.FullPath, projectChangesWatcher);
                                   };

                watcher.Error += OnErrorOtherDirs;
                watchers.Add(watcher);
            }

            return watchers;
        }

        /// <summary>
        /// Dispose all file watchers
        /// </summary>
        public void Dispose()
        {
            // Events are disabled before Dispose so that no callback starts while the watcher is
            // being torn down.
            if (fileSystemWatcher != null)
            {
                fileSystemWatcher.EnableRaisingEvents = false;
                fileSystemWatcher.Dispose();
                fileSystemWatcher = null;
            }
            foreach (FileSystemWatcher watcher in watchersForOthersDoc)
            {
                watcher.EnableRaisingEvents = false;
                watcher.Dispose();
            }
            watchersForOthersDoc.Clear();
        }
    }
}
