/*
 * Read-only shape of a grid row, shared by rows that wrap real items and by the placeholder last
 * row. IsLastRow tells the placeholder row apart from the others.
 */
namespace Plugins.FolderAspects.FlexibleBrowseItems.Wpf.ViewModels
{
    using System;

    public interface IGridItem
    {
        string GUID { get; }
        string ImagePath { get; }
        string Comment { get; }
        string StateHtmlColor { get; }
        string State { get; }
        string ComponentType { get; }
        string ReleaseDateText { get; }
        string ReleaseNotes { get; }
        string Description { get; }
        string FolderGUID { get; }
        string Folder { get; }
        string ContentTypeGUID { get; }
        string ContentType { get; }
        string ItemHRID { get; }
        string ItemGUID { get; }
        string ItemName { get; }
        string HRID { get; }
        DateTime? ReleaseDate { get; }
        bool IsLastRow { get; }
    }
}
