/*
 * Manages connection list items: loading, adding, removing, enabling and editing, with separate
 * events for additions, removals, single edits and batch edits.
 */
using System;
using System.Collections.Generic;

using MELMELIA.Controls.GridModel;
using MELMELIA.Controls.ProjectBrowser;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon
{
    public interface IConnectionController
    {
        event EventHandler<ConnectionEventArgs> ConnectionsAdded;
        event EventHandler<ConnectionEventArgs> ConnectionsRemoved;
        event EventHandler<ConnectionEditedEventArgs> ConnectionEdited;
        event EventHandler<MultipleConnectionsEditedEventArgs> MultipleConnectionsEdited;

        List<IConnectionListItem> LoadConnections(bool includeManualDevices = false);

        /// <summary>
        /// Grid model as rows of cells.
        /// </summary>
        List<IEnumerable<IGridCell>> GetModel();

        /// <summary>
        /// Add and remove calls each return a list of connection items.
        /// </summary>
        List<IConnectionListItem> AddConnection(IConnectionListItem descriptor);
        List<IConnectionListItem> AddConnections(List<IConnectionListItem> descriptors);
        List<IConnectionListItem> RemoveConnection(IConnectionListItem descriptor);
        List<IConnectionListItem> RemoveConnections(List<IConnectionListItem> descriptors);

        void EnableConnection(IConnectionListItem cnxn);

        /// <summary>
        /// row defaults to 0 and updateScreen to true; returns a bool.
        /// </summary>
        bool EditConnection(IConnectionListItem prevCnxnDescriptor, IConnectionListItem newCnxnDescriptor, int row = 0, bool updateScreen = true);

        /// <summary>
        /// Batch edit taking an old and a new list of items.
        /// </summary>
        void EditMultipleConnections(List<IConnectionListItem> oldConnections, List<IConnectionListItem> newConnections);
    }
}
