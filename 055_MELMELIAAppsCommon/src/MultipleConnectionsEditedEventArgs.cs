/*
 * Passes several edited connections to event handlers as pairs of connection items; the field
 * keeps the same sequence reference given to the constructor.
 */
using System;
using System.Collections.Generic;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon
{
    public class MultipleConnectionsEditedEventArgs : EventArgs
    {
        public readonly IEnumerable<(IConnectionListItem, IConnectionListItem)> Connections;
        public MultipleConnectionsEditedEventArgs(IEnumerable<(IConnectionListItem, IConnectionListItem)> connections)
        {
            Connections = connections;
        }
    }
}
