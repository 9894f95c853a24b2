/*
 * Event data carrying the net descriptors of a changed net selection, set once at construction and
 * exposed read-only.
 */
using System;
using System.Collections.Generic;
using MELMELIA.Common;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    internal class NetSelectionChangedEventArgs : EventArgs
    {
        public IEnumerable<NetDescriptor> NetDescriptors { get; }

        public NetSelectionChangedEventArgs(IEnumerable<NetDescriptor> descriptors)
        {
            this.NetDescriptors = descriptors;
        }
    }
}
