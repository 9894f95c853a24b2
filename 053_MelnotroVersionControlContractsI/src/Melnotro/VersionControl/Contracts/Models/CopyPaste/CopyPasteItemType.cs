/*
 * Tells whether a copy-paste item is a file or a folder.
 */
namespace Melnotro.VersionControl.Contracts.Models.CopyPaste
{
    public enum CopyPasteItemType
    {
        File,
        Folder
    }
}
