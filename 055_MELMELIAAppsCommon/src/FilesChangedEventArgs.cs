/*
 * Event arguments listing watched files that changed; both constructors copy the files into a new
 * list, so later changes to the caller's collection don't show here.
 */
using System;
using System.Collections.Generic;

namespace MELMELIA.AppsCommon
{
  public class FilesChangedEventArgs : EventArgs
  {
    public IEnumerable<WatchedFileInfo> Files { get; private set; }

    public FilesChangedEventArgs(IEnumerable<WatchedFileInfo> file)
    {
      Files = new List<WatchedFileInfo>(file);
    }

    public FilesChangedEventArgs(FilesChangedEventArgs other)
    {
      Files = new List<WatchedFileInfo>(other.Files);
    }
  }
}
