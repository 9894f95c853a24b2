/*
 * Event data for an orphaned screen, holding its id and form instance in readonly fields for the
 * handler.
 */
using System;
using MELMELIA.Common;
using MELMELIA.Controls;

namespace MELMELIA.AppsCommon.Screens
{
    public class ScreenOrphanedEventArgs : EventArgs
    {
        public readonly ScreenId Id;
        public readonly XJForm Screen;

        public ScreenOrphanedEventArgs(ScreenId screenId, XJForm screen)
        {
            Id = screenId;
            Screen = screen;
        }
    }
}
