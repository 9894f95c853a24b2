/*
 * Declares the top-level migration service. It initializes against a preferred folder, manages the
 * set of source libraries, processes and validates them, then migrates. Progress and results are
 * reported through events, a report list and a list of general violations. Processing and
 * migration run asynchronously, and each has its own cancel or stop method.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LibraryMigrator.Engine.Report;
using LibraryMigrator.Engine.Violations;

namespace LibraryMigrator.Engine.Interfaces
{
    public interface ILibraryMigratorService
    {
        event EventHandler<ProgressEventArgs> ProcessProgressEvent;
        event EventHandler<EntityMigrationProgressEventArgs> EntityMigrationProgressEvent;
        event EventHandler<BeginMigrationEventArgs> BeginMigrationEvent;
        event EventHandler<EndMigrationEventArgs> EndMigrationEvent;
        event EventHandler<UpdateMigrationProgressEventArgs> UpdateMigrationProgressEvent;
        event EventHandler<EventArgs> ConfigurationImportedEvent;

        ILibraryModelManager ModelManager { get; }

        ILibraryComponentTemplateManager ComponentTemplateManager { get; }

        Task<bool> InitializeLibraryMigratorAsync(string preferredFolderGuid);
        
        bool CheckLoginToServer();

        List<ILibrary> LibraryList { get; }

        List<ReportData> Report { get; }

        void Refresh();

        bool CanExportConfiguration { get; }

        bool CanImportConfiguration { get; }

        void ExportConfiguration(string filePath);

        void ImportConfiguration(string filePath);

        List<ILibrary> AddLibrary(string libraryFilePath);

        void RemoveLibrary(ILibrary library);

        List<ILibrary> GetLibraryListToProcess();

        void ResetLibraryListToProcess();

        void SplitLibraries(List<ILibrary> libraryList);

        void MergeLibraries(List<ILibrary> libraryList);

        void UpdateLibrariesSplitting(List<ILibrary> libraryList);

        void SetSkipLibraryState(ILibrary library, bool value);

        Task<bool> ProcessLibrariesAsync(List<ILibrary> libraryList);

        void CancelProcessLibraries();

        bool Validate();

        Task<bool> MigrateAsync();

        void StopMigration();

        void UpdateModelsAttributes();

        void ChooseFootprintModelLocation(ServerComponent component, string modelName);

        int GetComponentCountWithMissedFootprintModels();

        List<ViolationGeneralBase> ViolationList { get; }

        /// <summary>
        /// Dispose is declared directly rather than inherited from IDisposable, so a using
        /// statement cannot be applied to a value typed as this interface.
        /// </summary>
        void Dispose();
    }
}
