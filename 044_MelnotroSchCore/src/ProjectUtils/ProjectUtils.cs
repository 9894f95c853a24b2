/*
 * Static helpers for project data: copying a project or a schematic, reading annotation files and
 * classifying project paths. Others locate device sheets and harness files on disk, scan for
 * cross-reference parameters and map schematic ids to file paths. The two path searches are lazy
 * iterators that skip duplicates case-insensitively.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Melnotro.Sch.Base.Settings;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Ccr;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Data.Project.Annotation;
using Melnotro.Sch.DataModel.Utils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Interfaces.Design;

using NLog;

using RT_Workspace;

using RT_SchDataModel;

using ISchDataPort = RT_SchDataModel.ISchDataPort;

using Project = Melnotro.Sch.Data.Project.Project;
using DocumentOptions = Melnotro.Sch.Data.Project.Project.DocumentOptions;
using Port = Melnotro.Sch.Core.Design.Port;

namespace Melnotro.Sch.Core.ProjectUtils
{
    public static class ProjectUtils
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Grabs lock to project synchronizer before checking its fields. Can throw exception!
        /// </summary>
        public static ProjectData CreateProjectCopy(ProjectData project, ProjectCopyOptions copyOptions)
        {
             // The lock is taken outside the try, so a failure to acquire it does not run the
             // release in finally. Once held, the lock is released even if the copy constructor
             // throws.
             project.Synchronization.GetDataAccessReaderLock("L2 copy");
            try
            {
                return new ProjectData(project, copyOptions);
            }
            finally
            {
                project.Synchronization.ReleaseDataAccessReaderLock();
            }
        }

        public static Annotations ReadAnnotationFileData(string annotationPath)
        {
            // A missing file is not an error; an empty annotation container is wrapped instead.
            if (File.Exists(annotationPath))
            {
                Logger.Info("Loading annotation file {0}", annotationPath);
                var data = AnnotationReader.Read(annotationPath);
                return new Annotations(data);
            }
            return new Annotations(new AnnotationDataContainer());
        }

        public static string ManageProjectPath(string documentPath)
        {
            // Null or empty paths map to the same literal that IsFreeDocumentsProject tests for,
            // so the two methods agree.
            return string.IsNullOrEmpty(documentPath) ? "Free Documents" : documentPath;
        }

        public static ProjectType GetProjectType(string projectPath)
        {
            if (IsFreeDocumentsProject(projectPath))
            {
                return ProjectType.eFreeDocuments;
            }

            var releaseTemporaryFolderPath = IoCProvider.Resolve<IGlobalSettings>().GetReleaseTemporaryFolderPath();
            // A case-insensitive prefix match against the release temporary folder path gives
            // eTemporary; any other path gives eRegular.
            return projectPath.StartsWith(releaseTemporaryFolderPath, StringComparison.OrdinalIgnoreCase) ? ProjectType.eTemporary : ProjectType.eRegular;
        }

        public static bool IsFreeDocumentsProject(string projectPath)
        {
            // This is an exact, case-sensitive ordinal comparison, so only the literal produced by
            // ManageProjectPath matches.
            return projectPath.Equals("Free Documents");
        }

        public static bool IsOneOfHierarchicalScopes(TFlattenMode hierarchyModeToCheck)
        {
            return hierarchyModeToCheck == TFlattenMode.FM_CHANNELS_HORIZ || hierarchyModeToCheck == TFlattenMode.FM_HIERARCHICAL;
        }

        /// <summary>
        /// Lazily yields schematic files named deviceSheetName in each existing sheet folder. The
        /// project's device-sheet documents are checked first, then a file search for the name with
        /// any extension. A case-insensitive set stops any path from being yielded twice across
        /// folders and passes.
        /// </summary>
        public static IEnumerable<string> FindSheetPaths(string deviceSheetName, IEnumerable<SheetFolderInfo> sheetFolderInfos, ICollection<DocumentOptions> documentsOptions)
        {
            var paths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            foreach (var sheetFolder in sheetFolderInfos)
            {
                string path = sheetFolder.Path;
                if (Directory.Exists(path))
                {
                    foreach (var document in documentsOptions)
                    {
                        if (document.IsDeviceSheet)
                        {
                            string schematicFilePath = document.DocumentFullPath;
                            string fullSchematicFilePath = schematicFilePath;

                            // The name is compared without extension and ignoring case, so files
                            // named u1 or U1 with any extension match a deviceSheetName of U1.
                            bool documentNameTheSameAsActomDesignator = PathHelper.GetFileNameWithoutExtension(schematicFilePath).Equals(deviceSheetName, StringComparison.OrdinalIgnoreCase);

                            if (documentNameTheSameAsActomDesignator && FileHelper.IsValidPath(fullSchematicFilePath, false) && File.Exists(fullSchematicFilePath))
                            {
                                // With subfolder search, any document whose path starts with the
                                // folder passes. Without it, the path minus extension must equal
                                // the folder joined with the name: folder C:\S and name U1 accept
                                // C:\S\U1 with an extension but not C:\S\Sub\U1.
                                if (sheetFolder.SearchSubFolders)
                                {
                                    // recursive or current dir
                                    if (!fullSchematicFilePath.StartsWith(path, StringComparison.OrdinalIgnoreCase))
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    // current dir only
                                    if (!FileUtils.GetFullFileNameWithoutExtension(fullSchematicFilePath).Equals(Path.Combine(path, deviceSheetName), StringComparison.OrdinalIgnoreCase))
                                    {
                                        continue;
                                    }
                                }

                                if (FileExtensionsHelper.IsSchematicDocument(fullSchematicFilePath) && paths.Add(fullSchematicFilePath))
                                {
                                    yield return fullSchematicFilePath;
                                }
                            }
                        }
                    }

                    var searchOption = sheetFolder.SearchSubFolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
                    // The name is used as a wildcard pattern. Empty results and non-schematic
                    // files are filtered out before the duplicate check.
                    foreach (var fullSchematicFilePath in FileHelper.GetFilesSafe(path, deviceSheetName + ".*", searchOption))
                    {
                        if (!string.IsNullOrEmpty(fullSchematicFilePath) && FileExtensionsHelper.IsSchematicDocument(fullSchematicFilePath) && paths.Add(fullSchematicFilePath))
                        {
                            yield return fullSchematicFilePath;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lazily yields harness files. First comes each schematic path with its extension
        /// replaced, so C:\P\A.sch becomes C:\P\A.Harness. Then come harness entries from the
        /// document options.
        /// </summary>
        public static IEnumerable<string> FindHarnessFilesPaths(IEnumerable<string> schematicsFilesPaths, ICollection<DocumentOptions> documentsOptions)
        {
            var returnedHarnessFilesPaths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            // Find .Harness files that have the same name as the schematic
            foreach (var schematicsFilesPath in schematicsFilesPaths)
            {
                var harnessFilePath = Path.ChangeExtension(schematicsFilesPath, ".Harness");
                // The path is recorded before the existence check, so a missing harness file found
                // here is also skipped by the second loop.
                if (returnedHarnessFilesPaths.Add(harnessFilePath) && File.Exists(harnessFilePath))
                {
                    yield return harnessFilePath;
                }
            }

            // Find Harnesses specified in the Documents section
            foreach (var document in documentsOptions)
            {
                var harnessFilePath = document.DocumentFullPath;
                if (FileExtensionsHelper.IsHarnessFile(harnessFilePath) && returnedHarnessFilesPaths.Add(harnessFilePath) && File.Exists(harnessFilePath))
                {
                    yield return harnessFilePath;
                }
            }
        }

        /// <summary>
        /// Returns true at the first parameter named CrossRef, ignoring case, found on any port and
        /// then on any cross-sheet connector. Each object's children are walked by index through
        /// Count and GetAt.
        /// </summary>
        public static bool IsCrossRefAddedToProject(ProjectData project)
        {
            foreach (var port in project.GetCoreObjectsByType<Port>())
            {
                ISchDataPort schPort = port.SchData;

                foreach (var parameter in SchematicUtils.GetObjects<ISchDataParameter>(schPort.Count(), schPort.GetAt))
                {
                    if (string.Equals(parameter.GetName(), "CrossRef", StringComparison.OrdinalIgnoreCase))
                    {
                        Logger.Trace("IsCrossRefAddedToProject: projectFullPath: {0} = TRUE Ports", project.ProjectFilePath);
                        return true;
                    }
                }
            }

            foreach (var crossSheetConnector in project.GetCoreObjectsByType<CrossSheetConnector>())
            {
                ISchDataCrossSheetConnector schCrossSheetConnector = crossSheetConnector.SchData;

                foreach (var parameter in SchematicUtils.GetObjects<ISchDataParameter>(schCrossSheetConnector.Count(), schCrossSheetConnector.GetAt))
                {
                    if (string.Equals(parameter.GetName(), "CrossRef", StringComparison.OrdinalIgnoreCase))
                    {
                        Logger.Trace("IsCrossRefAddedToProject: projectFullPath: {0} = TRUE CrossSheetConnectors", project.ProjectFilePath);
                        return true;
                    }
                }
            }

            Logger.Trace("IsCrossRefAddedToProject: projectFullPath: {0} = FALSE", project.ProjectFilePath);
            return false;
        }

        public static SchematicData CopySchematic(ProjectData newSchematicOwner, SchematicData schematic, ProjectCopyOptions copyOptions)
        {
            SchematicData createdSchematic;
            // Shallow schematics get a shallow-copy wrapper that takes the new owner in its
            // constructor. RemoveGraphicalParts applies only to full copies.
            if (schematic.State == SchematicDataState.Shallow)
            {
                createdSchematic = new SchematicDataShallowCopy(schematic, newSchematicOwner);
            }
            else
            {
                createdSchematic = new SchematicData(schematic);
                if (copyOptions.RemoveGraphicalParts)
                {
                    // Graphical parts are stripped before SetOwner attaches the copy to the new
                    // project.
                    SchematicStateProcessor.RemoveGraphicalPartsProcess(createdSchematic);
                }

                createdSchematic.SetOwner(newSchematicOwner);
            }

            return createdSchematic;
        }

        /// <summary>
        /// Extension method that builds a new dictionary from each schematic's Id to its file path.
        /// </summary>
        public static IReadOnlyDictionary<Layer2Id, string> GetSchematicIdToFilePath(this ProjectData project)
        {
            var schematicIdsToPath = new Dictionary<Layer2Id, string>();
            foreach (var schematic in project.Schematics.Values)
            {
                // Dictionary.Add throws ArgumentException if two schematics share an Id.
                schematicIdsToPath.Add(schematic.Id, schematic.GetFilePath());
            }
            return schematicIdsToPath;
        }
    }
}
