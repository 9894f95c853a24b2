/*
 * Category row with its path, sort order and links to file rows.
 */
namespace MELMELIA.Library
{
    internal interface ICategoryRow
    {
        long Id { get; set; }
        string Path { get; set; }
        int SortOrder { get; set; }
        IFileRow FileRow { get; }
        IFileRow[] GetFileRows();
    }
}
