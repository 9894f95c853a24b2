using System;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// Carries the dirtiness level of a project change.
    /// </summary>
    public class PendingChangesEventArgs : EventArgs
    {
        public PendingChangesEventArgs(ProjectDirtiness pendingChanges)
        {
            PendingChanges = pendingChanges;
        }

        public ProjectDirtiness PendingChanges { get; }
    }
}
