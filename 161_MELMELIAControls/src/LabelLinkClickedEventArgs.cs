/*
 * Event data carrying one arbitrary object for a clicked label link.
 */
using System;

namespace MELMELIA.Controls
{
    public class LabelLinkClickedEventArgs : EventArgs
    {
        public object Data { get; }

        public LabelLinkClickedEventArgs(object data)
        {
            Data = data;
        }
    }
}
