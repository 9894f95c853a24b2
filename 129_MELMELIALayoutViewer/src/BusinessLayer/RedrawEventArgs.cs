/*
 * Event data carrying a single flag that says whether a redraw is required.
 */
using System;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    internal class RedrawEventArgs : EventArgs
    {
        public RedrawEventArgs(bool redrawRequired)
        {
            RedrawRequired = redrawRequired;
        }

        public bool RedrawRequired { get; }
    }
}
