/*
 * Chooses which scheduler trigger CreateTask builds: logon, daily or weekly.
 */
using System;

namespace ComponentSync.Core.Schedule
{
    [Flags]
    public enum SyncTaskTrigger
    {
        OnLogon,
        Daily,
        Weekly
    }
}
