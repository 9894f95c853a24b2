using System;
using System.Collections.Generic;

namespace LibraryMigrator.Server.ViewModels.AdvancedMigration.Preview
{
    public interface IFolderStructureBrowserViewModel : IHierarchyBrowserViewModel
    {
        //fired when user selects a new node
        event EventHandler SelectionChanged;

        /// <summary>
        /// Returns the selected folder paths, the input for
        /// IEntityBrowserViewModel.ReloadFromFolder.
        /// </summary>
        List<string> GetSelection();
    }
}
