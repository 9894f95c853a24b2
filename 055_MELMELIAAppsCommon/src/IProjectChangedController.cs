/*
 * Signals project changes; OnProjectChanged defaults to Major dirtiness and ProjectChanged carries
 * pending changes.
 */
using System;
using MELMELIA.AppsCommon.BusinessLayer;

namespace MELMELIA.AppsCommon
{
    public interface IProjectChangedController
    {
        event EventHandler<PendingChangesEventArgs> ProjectChanged;

        void OnProjectChanged(ProjectDirtiness change = ProjectDirtiness.Major);
    }
}
