using System;
using System.Collections.Generic;

namespace LibraryMigrator.Server.ViewModels.AdvancedMigration.Preview
{
    public interface IComponentTypeBrowserViewModel : IHierarchyBrowserViewModel
    {
        //fired when user selects a new node
        event EventHandler SelectionChanged;

        //events fired when user select to perform a bulk action
        event EventHandler SelectedTypesChangeTypeRequested;
        event EventHandler SelectedTypesExcludeRequested;
        event EventHandler SelectedTypesIncludeRequested;

        /// <summary>
        /// Returns the names of the selected component types, the input for
        /// IEntityBrowserViewModel.Reload.
        /// </summary>
        List<string> GetSelection();
    }
}
