// The plug-in's user-interface texts (its resource table is not in the code base).
namespace Plugins.AdvancedSearch.Wpf.Properties
{
    internal static class Resources
    {
        internal static string ParameterViewModelBase_ValidateValue_UndefinedType => "Undefined parameter type.";
        internal static string ParameterViewModelBase_ValidateValue_IncorrectValue => "Incorrect value.";
        internal static string Text_Search => "Search";
        internal static string Text_SearchResults => "Search Results";
        internal static string Text_SearchResult => "Search Result";
        internal static string Text_SearchResultFor => "Search result for {0}";
        internal static string Generic_Search_Name => "Generic Search";
        internal static string Confirm_AreYourSureToDeleteSearchItem => "Are you sure you want to delete the search '{0}'?";
        internal static string FailedToCreateNewSearch => "Failed to create the new search.";
        internal static string FailedToSaveSearch => "Failed to save the search.";
        internal static string SearchTemplateService_not_found_for_current_vault => "The saved searches service was not found for the current workspace.";
        internal static string SearchEditDialogViewModel_NewParameterName => "New Search";
        internal static string SearchEditDialogViewModel_this_NameSearchIsExist => "A search named '{0}' already exists.";
        internal static string New_Search_Window_Title => "New Search";
        internal static string Edit_Search_Window_Title => "Edit Search '{0}'";
    }
}
