using System;
using System.ComponentModel;
using LibraryMigrator.Engine.Interfaces;

namespace LibraryMigrator.Server.ViewModels.AdvancedMigration
{
    public interface IMigrationStage_BrowseViewModel : INotifyPropertyChanged
    {
        //fired when user  clicked on folder or page
        event EventHandler SelectionChanged;

        //fired when user wants library to be added 
        event EventHandler<LibrariesAddRequestEventArgs> LibrariesAddRequest;

        //fired when folder hierarchy has been changed meaning that SourceLibraries was changed either
        event EventHandler LibrariesChanged;

        //fired after library configuration has been imported to cleanup
        event EventHandler ConfigurationImported;

        /// <summary>
        /// Adds source libraries chosen by the user; the overload takes paths that are already
        /// known.
        /// </summary>
        void AddSources();

        void AddSources(string[] libraryPathes);

        void Reload();

        void SetUpSplitting();

        /// <summary>
        /// Callers check this before SetUpSplitting, which works on the selected library.
        /// </summary>
        bool CanSetUpSplitting();

        ILibrary[] GetSelectedLibraries();

        /// <summary>
        /// Used to decide whether migration can be limited to model libraries.
        /// </summary>
        bool HasOnlyModelLibraries();
    }
}
