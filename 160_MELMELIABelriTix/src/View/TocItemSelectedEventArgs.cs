/*
 * Event data naming the selected table-of-contents item and whether it opens in a new tab, false
 * by default.
 */
using MELMELIA.BelriTix.Model;

namespace MELMELIA.BelriTix.View
{
    class TocItemSelectedEventArgs
    {
        public ITocItem Item { get; }

        public bool OpenInNewTab { get; }

        public TocItemSelectedEventArgs(ITocItem item, bool openInNewTab = false)
        {
            Item = item;
            OpenInNewTab = openInNewTab;
        }
    }
}
