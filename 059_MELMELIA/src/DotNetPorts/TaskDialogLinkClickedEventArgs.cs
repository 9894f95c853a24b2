/*
 * Carries the target string of a clicked dialog link to event handlers.
 */
using System;

namespace MELMELIA.DotNetPorts
{
    public class TaskDialogLinkClickedEventArgs : EventArgs
    {
        public TaskDialogLinkClickedEventArgs(string linkTarget) {
            LinkTarget = linkTarget;
        }

        public string LinkTarget { get; }
    }
}
