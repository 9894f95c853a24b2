/*
 * Decides whether a field gets a visible column: names in a fixed list are hidden and all other
 * names are shown. Matching uses List.Contains with the default string comparer, so it is exact
 * and case-sensitive.
 */
namespace Plugins.FolderAspects.FlexibleBrowseItems.Wpf.Views
{
    using System.Collections.Generic;

    internal class ModelFolderColumnsVisibilityHelper
    {
        private static readonly List<string> HiddenColumnFields = new List<string>
        {
            "Available Preview Images",
            "NamingSchemeGuid",
            "AppType",
            "ComponentType",
            "ACL",
            "Cat",
            "FolderFullPath",
            "RevisionNamingSchemeGUID",
            "melnotro.hash"
        };

        public static bool IsVisible(string fieldName)
        {
            return !HiddenColumnFields.Contains(fieldName);
        }
    }
}
