/*
 * Event data for a chosen index entry: its targets, and whether they should open in a new tab,
 * which defaults to false.
 */
using System;
using MELMELIA.BelriTix.Model;

namespace MELMELIA.BelriTix.View
{
    class IndexEntrySelectedEventArgs : EventArgs
    {
        public IndexTargets Targets { get; }

        public bool OpenInNewTab { get; }

        public IndexEntrySelectedEventArgs(in IndexTargets targets, bool openInNewTab = false)
        {
            Targets = targets;
            OpenInNewTab = openInNewTab;
        }
    }
}
