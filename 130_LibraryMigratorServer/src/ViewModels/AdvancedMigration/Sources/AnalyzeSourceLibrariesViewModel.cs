/*
 * Runs the analyze stage: it loads the given library paths into the migrator service and processes
 * them, while showing the service's progress stage text. Analyze subscribes to the service's
 * progress event for the duration of the run and unsubscribes in a finally block. It then
 * initializes the service, checks the server login, adds the libraries and processes them. Cancel
 * sets a flag that is checked between these steps, and it also asks the service to stop
 * processing. Libraries added for a run are removed again when processing does not report success.
 */
using Melnotro.Controls.Wpf;
using LibraryMigrator.Engine;
using LibraryMigrator.Engine.Helpers;
using LibraryMigrator.Engine.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace LibraryMigrator.Server.ViewModels.AdvancedMigration.Sources
{
    public class AnalyzeSourceLibrariesViewModel : NotifyPropertyChangedBase, IMigrationStage_AnalyzeViewModel
    {
        private readonly ILibraryMigratorService migratorService;
        private bool isCancelled;
        private string currentProgress;

        public AnalyzeSourceLibrariesViewModel(ILibraryMigratorService libraryMigratorService)
        {
            migratorService = libraryMigratorService;
            CancelCommand = new SimpleCommand(Cancel);
        }

        public string CurrentProgress
        {
            get { return currentProgress; }
            private set
            {
                Set(ref currentProgress, value);
            }
        }

        public ICommand CancelCommand { get; }

        private void Cancel()
        {
            migratorService.CancelProcessLibraries();
            // The flag is checked only before the libraries are added; once processing has
            // started, stopping is left to CancelProcessLibraries.
            this.isCancelled = true;
        }

        private void LibraryMigratorProcessHandler(object sender, ProgressEventArgs arg)
        {
            CurrentProgress = arg.Stage;
        }

        public async Task Analyze(string[] libraryPathes)
        {
            isCancelled = false;

            migratorService.ProcessProgressEvent += LibraryMigratorProcessHandler;
            try
            {
                // The flag is reset first, so a cancel from an earlier run does not abort this
                // one.
                await migratorService.InitializeLibraryMigratorAsync(String.Empty);

                if (isCancelled)
                {
                    return;
                }

                // A failed login check ends the run quietly, before any library is added.
                if (!migratorService.CheckLoginToServer())
                {
                    return;
                }

                if (isCancelled)
                {
                    return;
                }

                bool isSuccess = false;

                var librariesToAnalyze = AddLibraries(libraryPathes);

                try
                {
                    // ***********************************************************************
                    //
                    // Sloves the specified libraries from server and collect all dependencies
                    //
                    isSuccess = await migratorService.ProcessLibrariesAsync(librariesToAnalyze);
                }
                finally
                {
                    // Libraries are rolled back both when processing returns false and when it
                    // throws, because isSuccess is still false in the second case.
                    if (!isSuccess)
                    {
                        RemoveLibraries(librariesToAnalyze);
                    }
                }
            }
            finally
            {
                migratorService.ProcessProgressEvent -= LibraryMigratorProcessHandler;
            }
        }

        /// <summary>
        /// Paths for which IsPcbLibraryFile is true are added first, and the other paths follow in
        /// their original order. For example, with the paths a.SchLib and b.PcbLib, b.PcbLib is
        /// added first. A null result from AddLibrary adds nothing.
        /// </summary>
        private List<ILibrary> AddLibraries(string[] libraryPathes)
        {
            List<ILibrary> librariesToAnalyze = new List<ILibrary>();
            
            List<string> pcb = new List<string>();

            pcb.AddRange(libraryPathes.Where(i => CommonHelper.IsPcbLibraryFile(i)));
            pcb.AddRange(libraryPathes.Where(i => !CommonHelper.IsPcbLibraryFile(i)));

            foreach (var lib in pcb)
            {
                var libraries = migratorService.AddLibrary(lib);
                if (libraries != null)
                {
                    librariesToAnalyze.AddRange(libraries);
                }
            }
            return librariesToAnalyze;
        }

        private void RemoveLibraries(IEnumerable<ILibrary> libraries)
        {
            foreach (ILibrary lib in libraries)
            {
                migratorService.RemoveLibrary(lib);
            }
        }
    }
}
