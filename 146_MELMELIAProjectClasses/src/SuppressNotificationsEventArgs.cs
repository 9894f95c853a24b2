/*
 * Event arguments carrying one public flag, SuppressNotifications, which handlers can read and
 * overwrite.
 */
using System;

namespace MELMELIA.ProjectClasses
{
    public class SuppressNotificationsEventArgs : EventArgs
    {
        public bool SuppressNotifications;

        public SuppressNotificationsEventArgs(bool suppressNotifications)
        {
            SuppressNotifications = suppressNotifications;
        }
    }
}
