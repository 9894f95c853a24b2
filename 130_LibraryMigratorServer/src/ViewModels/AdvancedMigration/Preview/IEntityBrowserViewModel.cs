using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace LibraryMigrator.Server.ViewModels.AdvancedMigration.Preview
{
    public interface IEntityBrowserViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Displays components filtered by type
        /// </summary>
        Task Reload(List<string> typeNames);

        /// <summary>
        /// Displays components filtered by folder path
        /// </summary>
        Task ReloadFromFolder(List<string> folderPathes);

        /// <summary>
        /// Applies the new type to all components shown, and EntityBulkChanged is raised
        /// afterwards.
        /// </summary>
        void ChangeTypeForAllComponents(string newType);

        /// <summary>
        /// With onlySelected false, every component shown is excluded, not just the selected ones.
        /// </summary>
        void ExcludeComponentsFromMigration(bool onlySelected);

        /// <summary>
        /// With onlySelected false, every component shown is included, not just the selected ones.
        /// </summary>
        void IncludeComponentsToMigration(bool onlySelected);

        //fired when the whole collection has been changed e.g. in case of including in migration or changing the type
        //for all selected nodes
        event EventHandler EntityBulkChanged;
    }
}
