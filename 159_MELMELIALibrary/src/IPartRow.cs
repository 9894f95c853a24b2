/*
 * Part name attached to a file, with navigation back to its row.
 */
namespace MELMELIA.Library
{
    internal interface IPartRow
    {
        long FileId { get; set; }
        string PartName { get; set; }
        IFileRow FileRow { get; }
    }
}
