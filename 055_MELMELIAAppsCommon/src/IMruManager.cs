/*
 * Manages a most-recently-used file list, capped by maxEntries, and raises FileSelected for chosen
 * entries.
 */
using System;

using MELMELIA.Common;

namespace MELMELIA.AppsCommon
{
    public interface IMruManager
    {
        event EventHandler<FilenameEventArgs> FileSelected;

        MruFileList CurrentMruList { get; }

        void InitialiseMruList(string mruFile, int maxEntries);

        void MruListItemSelected(string filename);

        void AddFile(string filename);
    }
}
