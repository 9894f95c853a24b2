/*
 * Base for a link between two pins that is realised as a connector of type T. It holds both pin
 * ends, the connector once it is made, a set of checks that forms its error reporting, and a key
 * unique per closed type. Board queries test whether either end's device is on a given board, and
 * a device with no board name counts as on the only board in a project. Detach releases both pins
 * and their devices and drops the connector.
 */
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.NetClasses;
using MELMELIA.Preamble;
using MELMELIA.ProjectClasses.ExternalHardware;
using MELMELIA.Translation;

namespace MELMELIA.ProjectClasses
{
    public abstract class PinConnection<T> : IPreambleItem, IConnection where T : NCConnectorBase
    {
        /// <summary>
        /// Static in a generic class, so each closed type PinConnection&lt;T&gt; has its own
        /// counter. It increments for every instance created, including those given an explicit
        /// key.
        /// </summary>
        private static int m_nextkey;

        protected readonly PinRef m_connectFrom;
        protected readonly PinRef m_connectTo;

        /// <summary>
        /// Null until the connector is made, and null again after Detach.
        /// </summary>
        protected T m_connector;

        protected readonly CheckCollection m_allChecks;

        // A connection is resolved if the corresponding connector has been made.
        public bool Resolved { get; protected set; }

        /// <summary>
        /// Built from the type name followed by the counter, so the first instance for a given T
        /// ends in 0 and the next in 1. A key passed to the second constructor replaces it.
        /// </summary>
        protected readonly string m_key = $"{typeof(PinConnection<T>)}{m_nextkey++}";

        public abstract IConnection Clone();

        protected PinConnection(PinRef connectFrom, PinRef connectTo)
        {
            m_connectFrom = connectFrom;
            m_connectTo = connectTo;

            m_connector = null;
            
            Resolved = false;
            m_allChecks = new CheckCollection();
        }

        protected PinConnection(PinRef connectFrom, PinRef connectTo, string key) : this(connectFrom, connectTo)
        {
            // A null key keeps the generated one.
            if (key != null)
            {
                m_key = key;
            }
        }

        /// <summary>
        /// Yields the one current connector even when it is null, for example before it is made or
        /// after Detach.
        /// </summary>
        public IEnumerable<NCConnectorBase> Connections
        {
            get
            {
                yield return m_connector;
            }
        }

        public FileLocation Location { get; set; }

        // Implementation of IEquatable<T>
        // Needed for various Contains functions in Dictionary
        protected bool PinsEqual(PinConnection<T> other)
        {
            // Check with devices set as done within PinRef.Equals was almost identical to performance of
            // ReferenceEqual. So removed for performance.
            return (m_connectFrom.Equals(other.m_connectFrom) && m_connectTo.Equals(other.m_connectTo)) ||
                   (m_connectFrom.Equals(other.m_connectTo) && m_connectTo.Equals(other.m_connectFrom));
        }

        /// <summary>
        /// Each end and its device are detached, skipping any that are null, and the connector
        /// reference is dropped.
        /// </summary>
        public virtual void Detach()
        {
            m_connectFrom?.Detach();
            m_connectFrom?.Device?.Detach();
            m_connectTo?.Detach();
            m_connectTo?.Device?.Detach();
            m_connector = null;
        }

        public bool IsOnBoard(Board board)
        {
            // When the board is the only one in the project, an end whose device has no board name
            // counts as on it.
            return IsOnBoard(board, board.OnlyBoardInProject);
        }

        public bool IsOnExternalBoard(ExternalBoard board)
        {
            // A null external board name matches nothing. Otherwise either end's device board name
            // must equal it exactly, since string == is ordinal.
            return board.Name != null &&
                   (m_connectFrom?.Device?.BoardName == board.Name || m_connectTo?.Device?.BoardName == board.Name);
        }

        private bool IsOnBoard(Board board, bool onlyBoardInProject)
        {
            if (m_connectFrom != null)
            {
                if (m_connectFrom.Device.BoardName == null && onlyBoardInProject)
                {
                    return true;
                }

                // string.Compare is case-sensitive and culture-aware and treats two nulls as
                // equal. So a null board name matches a device with no board name even when
                // onlyBoardInProject is false.
                if (string.Compare(m_connectFrom.Device.BoardName, board.Name) == 0)
                {
                    return true;
                }
            }

            if (m_connectTo != null)
            {
                if (m_connectTo.Device.BoardName == null && onlyBoardInProject)
                {
                    return true;
                }

                if (string.Compare(m_connectTo.Device.BoardName, board.Name) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        public bool IsValidForBoard(Board board)
        {
            // Forces onlyBoardInProject to true, so an end with no board name is valid for any
            // board.
            return IsOnBoard(board, true);
        }

        public string Key => m_key;

        protected static void RemoveConnector(NCConnector cnxn)
        {
            // Only acts when the From pin's net belongs to an NCSuperNet; otherwise nothing is
            // removed.
            if (cnxn.From.Net.SuperNet is NCSuperNet ncSuperNet)
            {
                ncSuperNet.RemoveConnector(cnxn);
            }
        }

        public System.FormattableString ErrorDisplay(bool displayBoardName)
        {
            // Each end becomes a descriptor whose board-name display follows the flag, and the two
            // links are joined as "from - to".
            PinDescriptor fromDescriptor = m_connectFrom.ToDescriptor();
            fromDescriptor.DisplayBoardName = displayBoardName;
            PinDescriptor toDescriptor = m_connectTo.ToDescriptor();
            toDescriptor.DisplayBoardName = displayBoardName;
            return $"{fromDescriptor.ToLink()} - {toDescriptor.ToLink()}";
        }

        public virtual bool Attach(IErrorAndWarningObserver observer)
        {
            // the m_allChecks checks comprise the ICheck for this object.
            return m_allChecks.Attach(observer);
        }

        public abstract string ConnectFrom { get; }
        public abstract string ConnectTo { get; }
    }
}
