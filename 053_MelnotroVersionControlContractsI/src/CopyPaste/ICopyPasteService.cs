/*
 * Declares a copy-then-paste flow. Copy takes the items, GetCopyPasteList returns the held list,
 * and Paste targets a destination folder.
 */
using System.Collections.Generic;

namespace Melnotro.VersionControl.Contracts.Interfaces.CopyPaste
{
    public interface ICopyPasteService
    {
        void Copy(IEnumerable<ICopyPasteItem> items);
        IReadOnlyCollection<ICopyPasteItem> GetCopyPasteList();
        void Paste(string destinationFolder);
    }
}
