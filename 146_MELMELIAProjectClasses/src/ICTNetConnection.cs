using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.Locale;
using MELMELIA.NetClasses;
using MELMELIA.Preamble;
using MELMELIA.ProjectClasses.Connections;
using MELMELIA.ProjectClasses.ExternalHardware;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// A link from one pin on the ICT board to one net on a board under test. It is always enabled
    /// and cannot be cloned, disabled or re-enabled.
    /// </summary>
    public class IctNetConnection : IConnectionListItem
    {
        NCNetConnection m_connection;

        protected readonly ConnectionErrorCheck m_checkFromResolved;
        protected readonly ConnectionErrorCheck m_checkToResolved;
        protected readonly CheckCollection m_allChecks;

        public PinRef From { get; }
        public NetRef To { get; }

        public IctNetConnection(PinDescriptor IctBoardPin, NetDescriptor UutNet)
            : this(IctBoardPin.ToPinRef(), new NetRef(UutNet.BoardName, UutNet.NetName))
        {
        }

        public IctNetConnection(PinRef IctBoardPin, NetRef UutNet)
        {
            From = IctBoardPin;
            To = UutNet;

            // The two checks are added in this order, so the from pin is resolved and checked
            // before the to net.
            m_allChecks = new CheckCollection();
            m_checkFromResolved = new ConnectionErrorCheck(ResolveFromAndCheck);
            m_checkToResolved = new ConnectionErrorCheck(ResolveToAndCheck);
            m_allChecks.Add(m_checkFromResolved);
            m_allChecks.Add(m_checkToResolved);
        }

        #region IConnectionListItem members
        public bool Enabled => true;

        public bool Resolved { get; set; }

        public bool IsIntraBoardCnxn => false;

        /// <summary>
        /// Returns the 'connect from' pin as formatted for an ICT file, i.e. without the board name.
        /// </summary>
        public string ConnectFromWithoutBoard => From.Device.Reference + "." + From.Pin;

        /// <summary>
        /// Returns the 'connect to' net as formatted for an ICT file, i.e. without the board name.
        /// </summary>
        public string ConnectToWithoutBoard => To.Net;

        public bool FromExternalHardwareFile => true;
        #endregion

        #region IConnection members
        public IEnumerable<NCConnectorBase> Connections => throw new NotImplementedException();

        public string ConnectFrom => From.DisplayName;

        public string ConnectTo => To.DisplayName;

        public string Key => throw new NotImplementedException();

        public FileLocation Location { get => new FileLocation(); set => throw new NotImplementedException(); }
        #endregion

        #region INote implementation
        public string Note { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool PreviouslySaved { get; set; }
        #endregion

        public IConnection Clone()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Detaches this connection from any resolved components
        /// </summary>
        public void Detach()
        {
            // The connection only exists once Resolve has succeeded, so it is only disconnected in
            // that state. The errors are cleared either way so that stale messages do not outlive
            // the detach.
            if (Resolved)
            {
                Resolved = false;
                m_connection.Disconnect();
            }
            m_checkFromResolved.Error = null;
            m_checkToResolved.Error = null;
        }

        /// <summary>
        /// Not implemented. Included just because of the interface.
        /// </summary>
        public void Disable()
        {
            throw new NotImplementedException("Cannot disable IctNetConnection");
        }

        /// <summary>
        /// Given the board name flag, which specifies whether or not to show the board name 
        /// when displaying the item, returns the linked display of this connection,
        /// e.g. "c.1 - net.AA".
        /// </summary>
        public FormattableString ErrorDisplay(bool displayBoardName)
        {
            var fromDescriptor = From.ToDescriptor();
            var toDescriptor = To.ToDescriptor();
            fromDescriptor.DisplayBoardName = displayBoardName;
            toDescriptor.DisplayBoardName = displayBoardName;
            FormattableString displayText = $"{fromDescriptor.ToLink()} - {toDescriptor.ToLink()}";
            return displayText;
        }

        /// <summary>
        /// Not implemented. Included just because of the interface.
        /// </summary>
        public void Enable()
        {
            throw new NotImplementedException("Cannot enable or disable IctNetConnection");
        }

        /// <summary>
        /// Returns true if either the from or the to pin are on the specified board.
        /// </summary>
        public bool IsOnBoard(Board board)
        {
            // Either end counts. The from pin's device board is compared as well as the net's
            // board.
            if (To.Board == board.Name)
                return true;
            if (From.Device.BoardName == board.Name)
                return true;
            return false;
        }

        /// <summary>
        /// Only the from pin can sit on an external board. The to net is always on a board under
        /// test.
        /// </summary>
        internal bool IsOnExternalBoard(ExternalBoard board)
        {
            return From.Device.BoardName == board.Name;
        }

        public bool IsValidForBoard(Board board)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// If either of this connection's nets lived on oldBoardName,
        /// updates the connection's board attachment to newBoardName
        /// </summary>
        public void RenameBoard(string oldBoardName, string newBoardName)
        {
            // Can only affect the connect to since the connect from is on the IctBoard
            if (string.Compare(To.Board, oldBoardName) == 0)
                To.RenameBoard(newBoardName);
        }

        /// <summary>
        /// Resolving again after success does nothing and returns true. After a failure, each call
        /// re-runs both checks with the new context.
        /// </summary>
        public bool Resolve(ConnectorResolveContext context)
        {
            // Try to resolve change if not yet resolved
            if (!Resolved)
            {
                //     Resolve from pin
                //     Resolve to net
                m_checkFromResolved.SetCheckProperties(context);
                m_checkToResolved.SetCheckProperties(context);

                // The net connection is created only when both checks pass and both ends report
                // resolved. It joins the from pin's net to the target net.
                if (m_allChecks.CheckAll() && From.Resolved && To.Resolved)
                {
                    //     Create new connection
                    m_connection = new NCNetConnection(From.NCPin.Net, To.NCNet);
                    m_connection.Connect();
                    Resolved = true;
                }
            }
            return Resolved;
        }

        private bool ResolveFromAndCheck(ConnectorResolveContext context)
        {
            var error = From.Resolve(context.Project, context.Component, context.Board);
            // A null error clears any earlier error on this check. A non-null error is tagged with
            // this connection's location and the board screen.
            m_checkFromResolved.Error = error?.Modify(location: Location).AddScreen(ScreenId.Board);
            return From.Resolved;
        }

        private bool ResolveToAndCheck(ConnectorResolveContext context)
        {
            var error = To.Resolve(context.Project.NCCircuit, context.Board);
            m_checkToResolved.Error = error?.Modify(location: Location).AddScreen(ScreenId.Board);
            return To.Resolved;
        }

        /// <summary>
        /// This re-runs both checks, so it resolves the ends as a side effect.
        /// </summary>
        public void Check() => m_allChecks.CheckAll();

        public bool Equals(IConnectionListItem item)
        {
            // Only another IctNetConnection with equal From and To counts as equal. Null and other
            // types give false.
            if (!((item as IctNetConnection) is IctNetConnection i))
                return false;
            if (i.From == From && i.To == To)
                return true;
            return false;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as IConnectionListItem);
        }

        /// <summary>
        /// The hash is built from the same two fields that Equals compares, so equal items hash
        /// alike.
        /// </summary>
        public override int GetHashCode() => System.HashCode.Combine(From, To);

        public bool Attach(IErrorAndWarningObserver observer)
        {
            return m_allChecks.Attach(observer);
        }
    }
}
