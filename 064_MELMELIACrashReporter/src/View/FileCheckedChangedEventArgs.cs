/*
 * Event data holding a grid entity and a selected flag, both fixed when the object is constructed.
 */
using System;
using MELMELIA.CrashReporter.Presenter;

namespace MELMELIA.CrashReporter.View
{
    class FileCheckedChangedEventArgs : EventArgs
    {
        public readonly IGridEntity Item;
        public readonly bool Selected;

        public FileCheckedChangedEventArgs(IGridEntity item, bool selected)
        {
            Item = item;
            Selected = selected;
        }
    }
}
