/*
 * Declares a reloadable migration preview whose folder-structure view can be toggled.
 */
using System.ComponentModel;

namespace LibraryMigrator.Server.ViewModels.AdvancedMigration
{
    public interface IMigrationPreviewViewModel : INotifyPropertyChanged
{
        void Reload();

        bool IsFolderStructureView { get; set; }
    }
}
