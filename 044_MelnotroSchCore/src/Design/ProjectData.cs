/*
 * Holds the schematic sheets of one open project and keeps that set consistent as sheets are
 * added, updated, renamed or removed. Each change bumps Version, updates ObjectsCollector and then
 * runs ProjectContentChanged. That step reconciles device/managed sheets through
 * DeviceManagedSheetsAnalyzer and repairs unique ids when any schematic reports a fix. Mutating
 * entry points mostly hold schematicsSynchObject and swap in new schematics collections and
 * device-sheet maps rather than editing them in place. Read methods walk every schematic in
 * Schematics to find core objects, connection links and trace objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Base.Settings;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Collectors;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.Interfaces;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Core.Model.ConsistencyStrategy;
using Melnotro.Sch.Core.ProjectUtils;
using Melnotro.Sch.Core.ProjectUtils.DataFile;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.Data.Project.Project;
using Melnotro.Sch.DataModel.Interfaces;
using NLog;
using RT_SchDataModel;
using RT_Workspace;

namespace Melnotro.Sch.Core.Design
{
    using Project;
    
    /// <summary>
    /// Project-wide model that owns the SchematicData set, the project options and the id
    /// generator, and tracks a Version counter that rises with every structural change.
    /// </summary>
    public class ProjectData : CoreObject, IUpdateSchematicData
    {
        private readonly ProjectOptions options;
        private SchematicsCollection schematics;
        /// <summary>
        /// Guards the add, update, remove and rename entry points, so that each check-then-replace
        /// on the schematics collection and its follow-up analysis run as one step.
        /// </summary>
        private readonly object schematicsSynchObject = new object();
        /// <summary>
        /// Device/managed sheets found by the last analysis, keyed by sheet name ignoring case. It
        /// is replaced as a whole, never mutated, because the copy constructor shares the same
        /// instance between projects.
        /// </summary>
        private IReadOnlyDictionary<string, SchematicData> loadedDeviceManagedSheets = new Dictionary<string, SchematicData>(StringComparer.OrdinalIgnoreCase);
        public IProjectContainer Owner { get; }
        public HarnessDefinitions HarnessDefinitions { get; }
        public ProjectSynchronization Synchronization { get; }
        public IIdGenerator IdGenerator { get; }
        public string ProjectFilePath { get; private set; }
        public ProjectDocumentsOrder ProjectDocumentsOrder { get; private set; }
        public ProjectSpecialStringResolver SpecialStringResolver { get; private set; }
        public ISchematicsCollection Schematics => schematics;
        public ISheetContentLoader SheetContentLoader { get; set; }
        public ProjectScopeObjectsCollector ObjectsCollector { get; } = new();
        
        /// <summary>
        /// Starts at 1 and is raised by ProjectDataChanged on every add, remove or rename. It is
        /// passed along with compile notifications and unique-id mapping registrations.
        /// </summary>
        public int Version { get; private set; } = 1;
        
        public ProjectData(
            IIdGenerator idGenerator,
            IProjectContainer owner,
            string projectFilePath,
            ProjectOptions options = null) : base(Layer2Id.Create())
        {
            Owner = owner;
            Synchronization = new ProjectSynchronization();
            ProjectFilePath = projectFilePath;
            IdGenerator = idGenerator;
            this.options = options ?? new ProjectOptions();
            schematics = new SchematicsCollection();
            ProjectDocumentsOrder = ProjectUtils.ProjectDocumentsOrder.CreateEmpty();
            // Takes a method group, so harness file paths are recomputed from the current
            // schematics each time they are requested, not captured once here.
            HarnessDefinitions = new HarnessDefinitions(FindHarnessFilesPaths);
            SpecialStringResolver = new ProjectSpecialStringResolver(projectFilePath);
        }

        /// <summary>
        /// Builds a project with copies of every schematic from the source. Owner, Synchronization,
        /// options, document order, the string resolver and the device-sheet map are shared by
        /// reference. HarnessDefinitions is new, so it reads this copy's schematics.
        /// </summary>
        public ProjectData(ProjectData project, ProjectCopyOptions copyOptions) : base(project.Id)
        {
            var copiedSchematics = new List<SchematicData>();
            foreach (var schematic in project.schematics.Values)
            {
                // CopySchematic receives this instance while it is still being built.
                // ObjectsCollector already exists because its initializer runs before the
                // constructor body.
                var copySchematic = ProjectUtils.ProjectUtils.CopySchematic(this, schematic, copyOptions);
                copiedSchematics.Add(copySchematic);
                ObjectsCollector.AddedSchematic(copySchematic);
            }
            schematics = new SchematicsCollection(copiedSchematics);
            loadedDeviceManagedSheets = project.loadedDeviceManagedSheets;
            Owner = project.Owner;
            Synchronization = project.Synchronization;
            ProjectFilePath = project.ProjectFilePath;
            IdGenerator = project.IdGenerator;
            Version = project.Version;
            options = project.options;
            ProjectDocumentsOrder = project.ProjectDocumentsOrder;
            HarnessDefinitions = new HarnessDefinitions(FindHarnessFilesPaths);
            SpecialStringResolver = project.SpecialStringResolver;
        }

        /// <summary>
        /// Builds a one-sheet project around a copy of the given schematic. A null options or
        /// harnessDefinitions gets a fresh default. ProjectDocumentsOrder is not assigned here, so
        /// it stays null.
        /// </summary>
        protected ProjectData(
            IIdGenerator idGenerator, 
            SchematicData schematic,
            IProjectContainer owner,
            string projectFilePath,
            HarnessDefinitions harnessDefinitions,
            ProjectOptions options,
            ProjectSpecialStringResolver resolver,
            ProjectCopyOptions copyOptions) : base(Layer2Id.Create())
        {
            var copySchematic = ProjectUtils.ProjectUtils.CopySchematic(this, schematic, copyOptions);
            schematics = new SchematicsCollection(new List<SchematicData>{copySchematic});
            ObjectsCollector.AddedSchematic(copySchematic);
            Owner = owner;
            Synchronization = new ProjectSynchronization();
            ProjectFilePath = projectFilePath;
            IdGenerator = idGenerator;
            this.options = options ?? new ProjectOptions();
            HarnessDefinitions = harnessDefinitions ?? new HarnessDefinitions(FindHarnessFilesPaths);
            SpecialStringResolver = resolver;
            // Runs the device-sheet analysis and id repair last, once owner, options and id
            // generator are set, because that analysis reads them.
            ProjectContentChanged();
        }

        public SchematicData GetSchematic(Layer2Id schematicId)
        {
            return Schematics.Get(schematicId);
        }

        public SchematicData GetSchematicByPath(string documentFullPath)
        {
            // Matches the full path ignoring case and returns the first hit, or null when no
            // schematic has that path.
            return Schematics.Values.FirstOrDefault(sch => sch.GetFilePath().Equals(documentFullPath, StringComparison.OrdinalIgnoreCase));
        }

        public IEnumerable<string> FindHarnessFilesPaths()
        {
            return ProjectUtils.ProjectUtils.FindHarnessFilesPaths(
                Schematics.GetFilesPaths(), options.GetDocumentsOptions());
        }

        public CoreObject GetCoreObject(Layer2Id coreObjectId)
        {
            // Linear search in collection order. The first schematic that knows the id wins, and
            // null means no schematic has it.
            foreach (var schematic in Schematics.Values)
            {
                var coreObject = schematic.GetCoreObject(coreObjectId);
                if (coreObject != null)
                {
                    return coreObject;
                }
            }

            return null;
        }

        /// <summary>
        /// Deferred iterator: schematics are read only when the result is enumerated, not when this
        /// is called.
        /// </summary>
        public IEnumerable<T> GetCoreObjectsByType<T>() where T : CoreObject
        {
            foreach (var schematic in Schematics.Values)
            {
                foreach (var coreObject in schematic.GetCoreObjectsByType<T>())
                {
                    yield return coreObject;
                }
            }
        }
        
        public IEnumerable<ConnectionLink> GetConnectionLinksByType(ConnectionType connectionsType)
        {
            foreach (var schematic in Schematics.Values)
            {
                foreach (var connectionLink in schematic.GetConnectionLinksByType(connectionsType))
                {
                    yield return connectionLink;
                }
            }
        }

        /// <summary>
        /// Yields only those core objects that also implement ITraceObject, across all schematics.
        /// </summary>
        public IEnumerable<ITraceObject> GetTraceObjects()
        {
            foreach (var schematic in Schematics.Values)
            {
                foreach (var coreObject in schematic.GetCoreObjects())
                {
                    if (coreObject is ITraceObject traceObject)
                    {
                        yield return traceObject;
                    }
                }
            }
        }

        public ProjectOptions GetOptions()
        {
            return options;
        }
        
        public void ProjectDataChanged()
        {
            Version++;
        }

        public void SetProjectFilePath(string projectFilePath)
        {
            ProjectFilePath = projectFilePath;
            // The resolver is built from the path, so it must be recreated whenever the path
            // changes.
            SpecialStringResolver = new ProjectSpecialStringResolver(projectFilePath);
        }

        /// <summary>
        /// Called after every structural change. If the analysis or earlier loads marked any
        /// unique-id fix, ids are repaired across the whole project. The mapping infos are then
        /// registered under the current Version and cleared, so the same fixes are not applied
        /// again.
        /// </summary>
        public void ProjectContentChanged()
        {
            ProjectContentAnalyze();
            if (UniqueIdUtils.HasAnyUniqueIdFixOccurred(schematics))
            {
                UniqueIdConsistencyStrategy.FixUniqueIdsAndIds(this);
                UniqueIdUtils.RegisterAndClearAllUniqueIdMappingInfos(schematics, Owner, Version);
            }
        }

        private void ProjectContentAnalyze()
        {
            var globalSettings = IoCProvider.Resolve<IGlobalSettings>();
            // Project-level device sheet folders come first, then the global ones. Both are
            // searched when the analyzer looks for device sheets.
            var openManageFolders = options.DeviceSheetsFolders.Concat(globalSettings.DeviceSheetsFolders).ToList();
            var manageFolders = options.ManageSheetFolders;
            // The analyzer takes the previous map and returns the new one. Through out parameters
            // it reports sheets to drop and project copies of sheets to add.
            loadedDeviceManagedSheets = DeviceManagedSheetsAnalyzer.Analyze(loadedDeviceManagedSheets,
                schematics, openManageFolders, manageFolders, SheetContentLoader, options.GetDocumentsOptions(),
                IdGenerator, out var removedSchematics, out var projectSheetsCopiesToAdd);
            if (removedSchematics.Count != 0)
            {
                foreach (var schematicData in removedSchematics)
                {
                    // Uses the internal remover so no nested ProjectContentChanged is started. Id
                    // cleanup applies because cleanupIds defaults to true.
                    RemoveSchematicInternal(schematicData);
                }

                SendInfoAboutRemovedDeviceManagedSheets(removedSchematics);
            }

            foreach (var sch in projectSheetsCopiesToAdd)
            {
                // A copy is skipped when a schematic with the same name already exists. For
                // example, if a sheet named Power is already in the project, its analyzed copy is
                // not added again.
                if (Schematics.Get(sch.GetName()) == null)
                {
                    AddSchematicInternal(sch);
                    var projectDocumentOptions = options.GetOrAddDocumentOptions(sch.GetFilePath(), false);
                    // The new sheet's document options are fetched or created and flagged as a
                    // device sheet, which later limits editing through SheetNumberCanBeUpdated.
                    projectDocumentOptions.SetAsDeviceSheet();
                }
            }
        }

        private void SendInfoAboutRemovedDeviceManagedSheets(IReadOnlyList<SchematicData> removedDeviceManagedSheets)
        {
            var projectContainer = Owner;
            // Notifications go out only when the owner exposes an original project. Otherwise the
            // removal is applied silently.
            if (projectContainer.OriginalProject is {} project)
            {
                foreach (var removedDeviceManagedSheet in removedDeviceManagedSheets)
                {
                    // Each foreach iteration has its own removedDeviceManagedSheet variable, so
                    // every queued callback reports its own path. They run post-compile and are
                    // tagged with the current Version.
                    projectContainer.RegisterCompilationNotification(
                        () => project.DM_DeviceSheetRemoved(removedDeviceManagedSheet.GetFilePath()),
                        Version, CompileNotificationType.ePostCompile, ActionId.eCommonAction);
                    Logger.Info("Notification registered: Device/Managed Sheet '{0}' removed from project",removedDeviceManagedSheet.GetFilePath());
                }
            }
        }

        public void UpdateProjectDocumentsOrder(IReadOnlyDictionary<string, int> positionsMap)
        {
            ProjectDocumentsOrder = new ProjectDocumentsOrder(positionsMap);
        }

        private Dictionary<string, SchematicData> CopyLoadedDeviceManagedSheets()
        {
            // Keeps the case-insensitive comparer and presizes the map, so the copy answers name
            // lookups exactly like the original.
            var deviceManagedSheets = new Dictionary<string, SchematicData>(loadedDeviceManagedSheets.Count, StringComparer.OrdinalIgnoreCase);
            foreach (var pair in loadedDeviceManagedSheets)
            {
                deviceManagedSheets.Add(pair.Key, pair.Value);
            }
            return deviceManagedSheets;
        }

        /// <summary>
        /// Adds the whole batch under one lock and runs the costly content analysis once at the
        /// end, not once per schematic.
        /// </summary>
        public void AddSchematicsIfNotExists(List<SchematicData> schematicList)
        {
            lock (schematicsSynchObject)
            {
                foreach (var schematicData in schematicList)
                {
                    AddSchematicIfNotExists(schematicData, false);
                }

                ProjectContentChanged();
            }
        }

        private Func<SchematicData, bool> SchematicPredicate(SchematicData schematic)
        {
            // Two schematics count as the same sheet when their file paths match ignoring case.
            // Paths that differ only in letter case map to a single SchematicData.
            return sch => sch.GetFilePath().Equals(schematic.GetFilePath(), StringComparison.OrdinalIgnoreCase);
        }

        public bool AddSchematicIfNotExists(SchematicData schematic)
        {
            lock (schematicsSynchObject)
            {
                return AddSchematicIfNotExists(schematic, true);
            }
        }
        
        /// <summary>
        /// Returns true only when a new schematic was added. A null input returns false. A path
        /// match merges the incoming data into the existing object and also returns false.
        /// </summary>
        private bool AddSchematicIfNotExists(SchematicData schematic, bool rebuildIfSuccessful)
        {
            if (schematic == null)
            {
                return false;
            }
			Logger.Debug("(V{3}) Adding SchematicData -> Id:{0}, FilePath:{1}, ProjectDataId:{2}", schematic.Id, schematic.GetFilePath(), Id, Version);

            // Check if there is already existing SchematicData with same document path. In that case update contents of existing one.
            // This makes sure that there is only one SchematicData per physical sheet.
            var existingSchematic = schematics.Values.FirstOrDefault(SchematicPredicate(schematic));
            if (existingSchematic == null)
            {
                // Schematic with given path doesn't exist yet, add new.
                AddSchematicInternal(schematic);
                if (rebuildIfSuccessful)
                {
                    ProjectContentChanged();
                }
                return true;
            }
            else
            {
                // The existing object stays in the collection and takes the incoming data, so
                // references other code holds to it stay valid.
                existingSchematic.CopyData(schematic);

                if (!ReferenceEquals(schematic.SchData, existingSchematic.SchData))
                {
                    // RT_SchDataModel.SchDataSheet has been changed, cleanup uniqueIds from it.
                    UniqueIdUtils.CleanupUniqueIds((IUniqueIdGenerator)IdGenerator, schematic);
                }
                return false;
            }
        }

        /// <summary>
        /// Unlike AddSchematicIfNotExists, the incoming object replaces the existing one. Some data
        /// flows the other way, from the old object into the new.
        /// </summary>
        public void UpdateSchematic(SchematicData schematic)
        {
            if (schematic == null)
            {
                return;
            }
			Logger.Debug("(V{3}) Updating SchematicData -> Id:{0}, FilePath:{1}, ProjectDataId:{2}", schematic.Id, schematic.GetFilePath(), Id, Version);

            lock (schematicsSynchObject)
            {
                // Check if there already is Schematic with same document path. In that case replace it. There can be only 1 schematic with same path.
                var existingSchematic = schematics.Values.FirstOrDefault(SchematicPredicate(schematic));

                var equalSchematicDataSheetReferences = ReferenceEquals(schematic.SchData, existingSchematic?.SchData);
                
                if (existingSchematic != null)
                {
                    // Schematic with given path exists, preserve some existing data
                    // and replace with new.
                    schematic.CopyData(existingSchematic);
                    
                    if (equalSchematicDataSheetReferences)
                    {
                        // The same underlying sheet object is still in use, so its instance id is
                        // carried over to the replacement.
                        schematic.SchDataInstanceId = existingSchematic.SchDataInstanceId;
                    }
                }

                // With no existing schematic this removes nothing. Ids are cleaned only when the
                // old sheet instance is really being dropped. Cleaning them while the new object
                // reuses the same sheet would discard ids still in use.
                RemoveSchematicInternal(existingSchematic, cleanupIds: !equalSchematicDataSheetReferences);
                AddSchematicInternal(schematic);
                
                ProjectContentChanged();
            }
        }

        public bool RemoveSchematic(SchematicData schematic)
        {
            if (schematic == null)
            {
                return false;
            }
            Logger.Debug("(V{3}) Removing SchematicData -> Id:{0}, FilePath:{1}, ProjectDataId:{2}", schematic.Id, schematic.GetFilePath(), Id, Version);

            bool result;
            lock (schematicsSynchObject)
            {
                // Returns whether the schematic was found by id. Content analysis still runs
                // either way.
                result = RemoveSchematicInternal(schematic);
                ProjectContentChanged();
            }
            return result;
        }

        private bool RemoveSchematicInternal(SchematicData schematic, bool cleanupIds = true)
        {
            if (schematic == null)
            {
                return false;
            }

            // Removal is by id, not path, and yields a new collection plus a flag telling whether
            // anything was removed.
            schematics = schematics.Remove(schematic.Id, out var removed);
            // Version, collector updates and id cleanup happen only for a real removal, so
            // removing an unknown schematic leaves state unchanged.
            if (removed)
            {
                ProjectDataChanged();
                ObjectsCollector.RemovedSchematic(schematic);
                if (cleanupIds)
                {
                    UniqueIdUtils.CleanupUniqueIds((IUniqueIdGenerator)IdGenerator, schematic);
                }
				Logger.Debug("(V{3}) Removed SchematicData -> Id:{0}, FilePath:{1}, ProjectDataId:{2}", schematic.Id, schematic.GetFilePath(), Id, Version);
            }

            return removed;
        }

        private void AddSchematicInternal(SchematicData schematic)
        {
            if (schematic == null)
            {
                return;
            }
            
            // Ownership is set before insertion, so the schematic already points at this project
            // once it shows up in the collection or the collector.
            schematic.SetOwner(this);
            ProjectDataChanged();
            schematics = schematics.Add(schematic);
            ObjectsCollector.AddedSchematic(schematic);
            // When this sheet's name is a known device/managed sheet, the entry is pointed at the
            // newly added object in a fresh dictionary, leaving any shared instance untouched.
            if (loadedDeviceManagedSheets.ContainsKey(schematic.GetName()))
            {
                var newDeviceManagedSheets = CopyLoadedDeviceManagedSheets();
                newDeviceManagedSheets[schematic.GetName()] = schematic;
                loadedDeviceManagedSheets = newDeviceManagedSheets;
            }
			Logger.Debug("(V{3}) Added SchematicData -> Id:{0}, FilePath:{1}, ProjectDataId:{2}", schematic.Id, schematic.GetFilePath(), Id, Version);
        }

        public void UpdateSchematicPathAndName(Layer2Id schematicId, string oldFilePath, string newFilePath)
        {
            lock (schematicsSynchObject)
            {
                // Rename, Version bump and document order update happen only for a known id.
                // Content analysis runs regardless.
                if (schematics.Contains(schematicId))
                {
                    ProjectDataChanged();
                    schematics = schematics.Rename(schematicId, newFilePath);
                    // The null-conditional covers the case where no document order was assigned,
                    // such as a project built by the protected constructor.
                    ProjectDocumentsOrder = ProjectDocumentsOrder?.RenameProjectDocument(oldFilePath, newFilePath);
                }
                ProjectContentChanged();
            }
        }
        
        /// <summary>
        /// Returns false for an unknown id or a device sheet that may not be edited. Otherwise it
        /// rewrites the text of every parameter named SheetNumber or SheetTotal, ignoring case, and
        /// returns true even if neither exists.
        /// </summary>
        public bool UpdateSheetNumbering(Layer2Id schematicId, string sheetNumber, string sheetTotal)
        {
            if (!schematics.TryGet(schematicId, out var schematic) || !SheetNumberCanBeUpdated(schematic))
            {
                return false;
            }
            var schDataSheet = schematic.SchData;
            // Parameters are gathered through the sheet's index-based Count/GetAt access, keeping
            // only items that are ISchDataParameter.
            var parameters = SchematicUtils.GetObjectsSafe<ISchDataParameter>(
                schDataSheet.Count, i => schDataSheet.GetAt(i));
            foreach (var parameter in parameters)
            {
                var parameterName = parameter.GetName();
                if ("SheetNumber".Equals(parameterName, StringComparison.OrdinalIgnoreCase))
                {
                    parameter.SetText(sheetNumber);
                }
                else if ("SheetTotal".Equals(parameterName, StringComparison.OrdinalIgnoreCase))
                {
                    parameter.SetText(sheetTotal);
                }
            }
            return true;
        }

        public bool SheetNumberCanBeUpdated(Layer2Id schematicId)
        {
            return schematics.TryGet(schematicId, out var schematic) && SheetNumberCanBeUpdated(schematic);
        }

        private bool SheetNumberCanBeUpdated(SchematicData schematic)
        {
            // Ordinary sheets are always editable. Device sheets are editable only when the global
            // setting allows device sheet editing.
            return !schematic.IsDeviceSheet || 
                   IoCProvider.Resolve<IGlobalSettings>().GetAllowDeviceSheetEditing();
        }

        /// <summary>
        /// One logger shared by all instances. The debug messages above include Version so log
        /// lines can be matched to project states.
        /// </summary>
        private static readonly NLog.Logger Logger = LogManager.GetCurrentClassLogger();
    }
}
