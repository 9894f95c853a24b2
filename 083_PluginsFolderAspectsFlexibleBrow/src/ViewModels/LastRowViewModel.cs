/*
 * Placeholder grid row with no data. Every string member is String.Empty, ReleaseDate is null and
 * IsLastRow is true. Code that reads it through IGridItem therefore sees blank cells and can
 * single it out by that flag. It holds no state, so any two instances behave the same.
 */
namespace Plugins.FolderAspects.FlexibleBrowseItems.Wpf.ViewModels
{
    using System;

    internal class LastRowViewModel : IGridItem
    {
        public string GUID => String.Empty;
        public string ImagePath => String.Empty;
        public string Comment => String.Empty;
        public string StateHtmlColor => String.Empty;
        public string State => String.Empty;
        public string ComponentType => String.Empty;
        public string ReleaseDateText => String.Empty;
        public string ReleaseNotes => String.Empty;
        public string Description => String.Empty;
        public string FolderGUID => String.Empty;
        public string Folder => String.Empty;
        public string ContentTypeGUID => String.Empty;
        public string ContentType => String.Empty;
        public string ItemHRID => String.Empty;
        public string ItemGUID => String.Empty;
        public string ItemName => String.Empty;
        /// <summary>
        /// Empty rather than null, unlike a ComponentItemViewModel whose model is null.
        /// </summary>
        public string HRID => String.Empty;
        public DateTime? ReleaseDate => null;
        public bool IsLastRow => true;

        public override string ToString()
        {
            return "Last grid row";
        }
    }
}
