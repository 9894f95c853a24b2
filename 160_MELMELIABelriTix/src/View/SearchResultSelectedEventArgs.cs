/*
 * Event data for a chosen search result: the target URI and a new-tab flag, false unless given.
 */
using System;

namespace MELMELIA.BelriTix.View
{
    class SearchResultSelectedEventArgs : EventArgs
    {
        public Uri Target { get; }

        public bool OpenInNewTab { get; }

        public SearchResultSelectedEventArgs(Uri target, bool openInNewTab = false)
        {
            Target = target;
            OpenInNewTab = openInNewTab;
        }
    }
}
