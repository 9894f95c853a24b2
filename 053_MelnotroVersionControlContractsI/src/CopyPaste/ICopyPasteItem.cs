/*
 * Describes one entry to copy: its full path and whether it is a file or a folder.
 */
using Melnotro.VersionControl.Contracts.Models.CopyPaste;

namespace Melnotro.VersionControl.Contracts.Interfaces.CopyPaste
{
    public interface ICopyPasteItem
    {
        string FullPath { get; }
        CopyPasteItemType ItemType { get; }
    }
}
