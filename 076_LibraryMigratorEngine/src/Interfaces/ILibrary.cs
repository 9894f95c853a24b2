/*
 * Declares what callers can do with one source library in a migration. They can read its path,
 * category, table name and settings, and reach its components, models, datasheets and violations.
 * They can also load and prepare its content, and learn of changes through events. Libraries can
 * nest, since each exposes a list of child libraries of the same interface.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LibraryMigrator.Contracts;
using LibraryMigrator.Contracts.Interfaces;
using LibraryMigrator.Engine.Report;
using LibraryMigrator.Engine.Violations;
using RT_IntegratedLibrary;

namespace LibraryMigrator.Engine.Interfaces
{
    public interface ILibrary : ILibraryConfiguration, ILibraryMigratorEntity
    {
        /// <summary>
        /// Every event carries plain EventArgs, so a handler learns only which kind of change
        /// happened and must read the new state from the library itself.
        /// </summary>
        event EventHandler<EventArgs> SettingsRestoredEvent;
        event EventHandler<EventArgs> ComponentTypeChangedEvent;
        event EventHandler<EventArgs> ComponentTemplateChangedEvent;
        event EventHandler<EventArgs> ComponentParametersChangedEvent;
        event EventHandler<EventArgs> ComponentPartChoicesChangedEvent;
        event EventHandler<EventArgs> EntityIncludedChangedEvent;
        event EventHandler<EventArgs> EntityFolderPathChangedEvent;
        event EventHandler<EventArgs> IncludeDatasheetChangedEvent;

        string FilePath { get; set; }

        string Category { get; }

        string TableName { get; }

        string ReadableType { get; }

        ILibraryData LibraryData { get; }

        ISubLibraryData SubLibraryData { get; }

        LibrarySettings Settings { get; set; }
        
        /// <summary>
        /// Children are themselves ILibrary instances, so walking a whole library tree means
        /// recursing through this list.
        /// </summary>
        List<ILibrary> ChildLibraryList { get; }

        List<ServerComponent> ComponentList { get; }

        List<ServerModel> ModelList { get; }

        List<LibraryDatasheet> DatasheetList { get; }

        string ReadableName { get; }

        List<ViolationLibraryBase> ViolationList { get; }

        int ComponentDataCount { get; }

        bool CanBeReleased { get; }

        /// <summary>
        /// Model loading is the only asynchronous member here; the other load and prepare steps
        /// return synchronously.
        /// </summary>
        Task LoadModels();

        void LoadComponentDataList();

        void LoadParameterNameList();

        void UpdateSettings();

        void PrepareContent();

        bool PrepareContentComponentFootprint(ServerComponent component, string footprintName, string footprintFilePath);

        void FixSettingsAccordingToFeaturesAllowance();

        void CancelProcessing();

        List<string> GetVisibleServerParameterNameList();

        List<string> GetSortedKeyParamNameList();
        
        List<string> GetComponentTypeParameterNameList();

        List<string> GetDesignatorList();

        List<string> FindMappedServerParameterNameList(string localParameter, bool includeIdParameter);

        bool IsUsedEntityType(EntityType entityType);

        void Clear();

        void ClearViolations();

        void RefreshComponentTemplate();

        void RefreshRevisionNamingScheme();

        void RefreshLifeCycleDefinition();
    }
}
