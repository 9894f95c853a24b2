/*
 * Lists, renders and edits the board connections of the project reached through the injected
 * project state. LoadConnections narrows the inter-board and intra-board connections to device and
 * pin links. GetModel turns them into grid rows under a header row. The add, remove and edit
 * methods change the project inside an updater scope and then raise events so listeners can
 * refresh. Errors from the project go to ShowErrors, which does nothing here and is meant to be
 * overridden. An edit is a remove followed by an add, and the old connection is put back if the
 * add fails.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Controls.GridModel;
using MELMELIA.Errors;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// Every read and write goes through m_projState.Preamble, which is read anew at each call
    /// rather than kept in a field.
    /// </summary>
    public class ConnectionController : IConnectionController
    {
        /// <summary>
        /// No null check is made, so a null project state only fails at the first call that reads
        /// Preamble.
        /// </summary>
        public ConnectionController(IProjectState projState)
        {
            m_projState = projState;
        }

        //--------------------------------------------------------------------------------
        // Public API

        public List<IConnectionListItem> LoadConnections(bool includeManualDevices = false)
        {
            Project proj = m_projState.Preamble;

            // Inter-board connections come first, then each board's intra-board ones in board
            // order. Only ConnectDevices and ConnectPins pass, and entries loaded from an external
            // hardware file are dropped. Links touching a manual device are dropped unless
            // includeManualDevices is true.
            return proj.InterBoardConnections.Concat(proj.Boards.SelectMany(b => b.IntraBoardConnections))
                .Where(d => (d is ConnectDevices || d is ConnectPins) && 
                            !d.FromExternalHardwareFile && 
                            (includeManualDevices || !ConnectedToManualDevice(d))).ToList();
        }

        /// <summary>
        /// Row 0 is the header and every later row has five cells in header order. LoadConnections
        /// is called with its default, so connections to manual devices never appear in the grid.
        /// </summary>
        public List<IEnumerable<IGridCell>> GetModel()
        {
            var connections = new List<IEnumerable<IGridCell>>();

            connections.Add(new Controls.GridModel.IGridCell[]
            {
                new GridCellColumnHeader { Text = "Enabled" , AutomaticSortEnabled = true },
                new GridCellColumnHeader { Text = "From", AutomaticSortEnabled = true },
                new GridCellColumnHeader { Text = "To", AutomaticSortEnabled = true },
                new GridCellColumnHeader { Text = "Show Warnings", AutomaticSortEnabled = true },
                new GridCellColumnHeader { Text = "Note" , AutomaticSortEnabled = true },
            });

            foreach (IConnectionListItem cnxnDescriptor in LoadConnections())
            {
                Color color = System.Drawing.Color.Black;
                bool bold = false;
                // An unresolved connection is drawn in bold red across its four text cells; the
                // check box keeps its default look.
                if (!cnxnDescriptor.Resolved)
                {
                    color = Color.Red;
                    bold = true;
                }

                string suppressWarnings;
                // The Show Warnings column reads No when NoWarn is set and Yes otherwise. Pin
                // connections have no such flag and show a dash.
                if (cnxnDescriptor is ConnectDevices devCnxn)
                {
                    suppressWarnings = devCnxn.NoWarn ? "No" : "Yes";
                }
                else
                {
                    suppressWarnings = "-";
                }

                // The check box holds the connection in its Tag, the only cell in the row that
                // refers back to it. All text cells are read-only, and the note may wrap over
                // several lines.
                connections.Add(new Controls.GridModel.IGridCell[]
                {
                    new GridCellCheckBox { Checked = cnxnDescriptor.Enabled, Tag = cnxnDescriptor, CheckBoxAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter },
                    new GridCellTextBox{Text =cnxnDescriptor.ConnectFrom, ForeColor = color, Bold = bold, EditableMode = SourceGrid.EditableMode.None },
                    new GridCellTextBox{Text =cnxnDescriptor.ConnectTo, ForeColor = color, Bold = bold, EditableMode = SourceGrid.EditableMode.None },
                    new GridCellTextBox{Text =suppressWarnings, TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter, ForeColor = color, Bold = bold, EditableMode = SourceGrid.EditableMode.None },
                    new GridCellTextBox{Text =cnxnDescriptor.Note, ForeColor = color, Bold = bold, EditableMode = SourceGrid.EditableMode.None,  MultiLine = true },
                });
            }

            return connections;
        }

        /// <summary>
        /// A device or pin connection counts as manual when either endpoint's device Reference
        /// matches the Reference of any manual device on any board; any other type never does. For
        /// example, pin connection A1 to B2 is manual if B2's device is manual, even when A1's is
        /// not.
        /// </summary>
        bool ConnectedToManualDevice(IConnectionListItem descriptor)
        {
            if (descriptor is ConnectDevices devDescriptor)
            {
                return m_projState.Preamble.Boards.SelectMany(b => b.ManualDevices)
                    .Any(m => m.Reference == devDescriptor.DeviceFrom.Reference || m.Reference == devDescriptor.DeviceTo.Reference);
            }
            else if (descriptor is ConnectPins pinDescriptor)
            {
                return m_projState.Preamble.Boards.SelectMany(b => b.ManualDevices)
                    .Any(m => m.Reference == pinDescriptor.PinFrom.Device.Reference || m.Reference == pinDescriptor.PinTo.Device.Reference);
            }
            else
            {
                return false;
            }
        }

        //--------------------------------------------------------------------------------
        // Public API: Add/Remove/Edit Connections

        public List<IConnectionListItem> AddConnection(IConnectionListItem descriptor)
        {
            // Wraps the one connection in a list, so it shares the error display and
            // ConnectionsAdded event of the batch path.
            return AddConnections(new List<IConnectionListItem>() { descriptor });
        }

        public List<IConnectionListItem> AddConnections(List<IConnectionListItem> descriptors)
        {
            List<IConnectionListItem> addedConnections = new List<IConnectionListItem>();
            List<Error> errs = new List<Error>();
            // One updater scope covers the whole batch. A failing connection is recorded and
            // skipped while the rest are still added. So a batch of three with one error adds two,
            // shows one error and reports the two.
            using (m_projState.Preamble.GetUpdater())
            {
                foreach (IConnectionListItem cnxnDescriptor in descriptors)
                {
                    Error err = m_projState.Preamble.AddConnection(cnxnDescriptor);
                    if (err == null)
                    {
                        addedConnections.Add(cnxnDescriptor);
                    }
                    else
                    {
                        errs.Add(err);
                        continue;
                    }
                }
            }

            if (errs.Count > 0)
            {
                ShowErrors(errs);
            }

            // The event fires only when at least one connection went in, after the updater scope
            // has closed.
            if (addedConnections.Count > 0)
            {
                ConnectionsAdded?.Invoke(this, new ConnectionEventArgs(addedConnections));
            }

            return addedConnections;
        }

        public List<IConnectionListItem> RemoveConnection(IConnectionListItem descriptor)
        {
            // Goes through the batch path, so a single removal also raises ConnectionsRemoved.
            return RemoveConnections(new List<IConnectionListItem>() { descriptor });
        }

        public List<IConnectionListItem> RemoveConnections(List<IConnectionListItem> descriptors)
        {
            List<Error> errs = new List<Error>();
            using (m_projState.Preamble.GetUpdater())
            {
                foreach (IConnectionListItem cnxnDescriptor in descriptors)
                {
                    string refFrom = null;
                    string refTo = null;
                    // A connection of any other type throws before RemoveConnections is reached,
                    // so a list containing one removes nothing.
                    if (cnxnDescriptor is ConnectDevices devCnxn)
                    {
                        refFrom = devCnxn.DeviceFrom.BoardName;
                        refTo = devCnxn.DeviceTo.BoardName;
                    }
                    else if (cnxnDescriptor is ConnectPins pinCnxn)
                    {
                        refFrom = pinCnxn.PinFrom.Device.BoardName;
                        refTo = pinCnxn.PinTo.Device.BoardName;
                    }
                    else
                    {
                        throw new System.Exception("Invalid type of connection");
                    }
                }

                // All descriptors are removed in one call. The whole input list is returned and
                // reported, as the code does not check whether each one was present.
                m_projState.Preamble.RemoveConnections(descriptors);
            }

            ShowErrors(errs);

            // An empty list raises no event.
            if (descriptors.Count > 0)
            {
                ConnectionsRemoved?.Invoke(this, new ConnectionEventArgs(descriptors));
            }

            return descriptors;
        }

        public void EditMultipleConnections(List<IConnectionListItem> oldConnections, List<IConnectionListItem> newConnections)
        {
            // Zip pairs the lists by position and stops at the shorter one, so extra items in the
            // longer list are ignored.
            IEnumerable<(IConnectionListItem Old, IConnectionListItem New)> edits = oldConnections.Zip(newConnections, (Old, New) => (Old, New));

            foreach ((IConnectionListItem, IConnectionListItem) edit in edits)
            {
                // Each pair is edited with row 0 and no per-edit event; a failed pair is restored
                // by EditConnection but still appears in the final event.
                EditConnection(edit.Item1, edit.Item2, 0, false);
            }

            MultipleConnectionsEdited?.Invoke(this, new MultipleConnectionsEditedEventArgs(edits));
        }

        /// <summary>
        /// The old connection is removed before the new one is added, both inside one updater
        /// scope. On success it returns true and, when updateScreen is set, raises ConnectionEdited
        /// with the caller's row. On failure it shows the error, adds the previous connection back
        /// and returns false.
        /// </summary>
        public bool EditConnection(IConnectionListItem prevCnxnDescriptor, IConnectionListItem newCnxnDescriptor, int row = 0, bool updateScreen = true)
        {
            Error err;
            using (m_projState.Preamble.GetUpdater())
            {
                m_projState.Preamble.RemoveConnections(IEnumerableExtensions.Singleton(prevCnxnDescriptor));

                err = m_projState.Preamble.AddConnection(newCnxnDescriptor);
            }

            if (err == null)
            {
                if (updateScreen)
                {
                    ConnectionEdited?.Invoke(this, new ConnectionEditedEventArgs(prevCnxnDescriptor, newCnxnDescriptor, row));
                }

                return true;
            }
            else
            {
                ShowErrors(new Error[] { err });

                // We failed to add the newly edited connection, put back the previous one.
                m_projState.Preamble.AddConnection(prevCnxnDescriptor);
                return false;
            }
        }

        public void EnableConnection(IConnectionListItem cnxn)
        {
            // Only resolved endpoints on external devices are considered, and a board is added
            // only if the circuit lacks it, so it is never listed twice. Any other connection type
            // goes straight to Enable.
            var ncCircuit = m_projState.Preamble.NCCircuit;

            // As we are enabling a connection, be sure the NC board(s) are added to the NCCircuit as this is what the 
            // Allegro Netlist ignore option uses to determine whether to ignore the NC pins.
            if (cnxn is ConnectDevices devCnxn)
            {
                // Both ends are checked, so a link between two external boards can add two boards.
                ProjectClasses.DeviceRef[] endpoints = { devCnxn.DeviceFrom, devCnxn.DeviceTo };
                
                foreach (DeviceRef endpoint in endpoints)
                {
                    if(endpoint.Resolved && endpoint.IsExternal && !ncCircuit.Boards.Contains(endpoint.NCComponent.Board))
                    {
                        ncCircuit.AddBoard(endpoint.NCComponent.Board);
                    }
                }
            }
            else if (cnxn is ConnectPins pinCnxn)
            {
                PinRef[] endpoints = { pinCnxn.PinFrom, pinCnxn.PinTo };

                foreach (PinRef endpoint in endpoints)
                {
                    if (endpoint.Resolved && endpoint.Device.IsExternal && !ncCircuit.Boards.Contains(endpoint.NCPin.Component.Board))
                    {
                        ncCircuit.AddBoard(endpoint.NCPin.Component.Board);
                    }
                }
            }

            cnxn.Enable();
        }

        /// <summary>
        /// Called by the add, remove and edit paths with the errors they collected; an override
        /// decides how those errors are shown.
        /// </summary>
        public virtual void ShowErrors(IEnumerable<Error> errs)
        {
            // Nothing as default - override to display the errors in your chosen way
        }

        //--------------------------------------------------------------------------------
        // Events

        public event System.EventHandler<ConnectionEventArgs> ConnectionsAdded;
        /// <summary>
        /// Carries the same list that RemoveConnections returns.
        /// </summary>
        public event System.EventHandler<ConnectionEventArgs> ConnectionsRemoved;
        /// <summary>
        /// Raised by EditConnection only on success and only when updateScreen is true.
        /// </summary>
        public event System.EventHandler<ConnectionEditedEventArgs> ConnectionEdited;
        /// <summary>
        /// Raised once per EditMultipleConnections call, after every pair has been processed.
        /// </summary>
        public event System.EventHandler<MultipleConnectionsEditedEventArgs> MultipleConnectionsEdited;

        //--------------------------------------------------------------------------------
        // Member variables

        readonly IProjectState m_projState;
    }

    /// <summary>
    /// Holds the replaced connection, the replacing one and the caller's row. The row is 0 for
    /// edits made through EditMultipleConnections.
    /// </summary>
    public class ConnectionEditedEventArgs : System.EventArgs
    {
        public readonly IConnectionListItem PreviousConnection;
        public readonly IConnectionListItem NewConnection;
        public readonly int Row;

        public ConnectionEditedEventArgs(IConnectionListItem prevCnxn, IConnectionListItem newCnxn, int row)
        {
            PreviousConnection = prevCnxn;
            NewConnection = newCnxn;
            Row = row;
        }
    }

    /// <summary>
    /// Keeps the list it is given, so handlers see the same list object that the add or remove
    /// method returns.
    /// </summary>
    public class ConnectionEventArgs : System.EventArgs
    {
        public readonly List<IConnectionListItem> Connections;

        public ConnectionEventArgs(List<IConnectionListItem> connections)
        {
            Connections = connections;
        }
    }
}
