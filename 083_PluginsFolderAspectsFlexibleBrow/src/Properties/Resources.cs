// The plug-in's user-interface texts (its resource table is not in the code base).
namespace Plugins.FolderAspects.FlexibleBrowseItems.Wpf.Properties
{
    internal static class Resources
    {
        internal static string FolderDescription_GenericSearchResult => "Generic Search Result";
        internal static string GridColumn_Comment => "Name";
        internal static string GridColumn_Description => "Description";
        internal static string GridColumn_Folder => "Folder";
        internal static string GridColumn_ItemId => "Item ID";
        internal static string GridColumn_Note => "Note";
        internal static string GridColumn_ReleaseDate => "Release Date";
        internal static string GridColumn_Revision => "Revision";
        internal static string GridColumn_RevisionId => "Revision ID";
        internal static string GridColumn_State => "State";
        internal static string Message_NoItemsToDisplay => "There are no items to display.";
        internal static string Message_NoSearchItems => "No items match the search.";
        internal static string Message_RetrievingItems => "Retrieving items...";
    }
}
