/*
 * Holds a reference to a net by an optional board name and a net name, and can resolve it against
 * a circuit into an NCNet and later detach it. Resolve uses the named board, looked up in
 * circuit.Boards, or the context board when no board name is set. A successful result is cached,
 * so repeated calls do nothing until Detach clears it. Display and written names come from the
 * resolved net when there is one, otherwise from the stored names. Equality and hashing use only
 * the two names, never the resolution state.
 */
using System;
using System.Linq;
using System.Text;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.NetClasses;
using MELMELIA.Preamble;

namespace MELMELIA.ProjectClasses
{
    public class NetRef : IEquatable<NetRef>
    {
        /// <summary>
        /// May be null when only a net is named. It is changed by RenameBoard and is part of Equals
        /// and GetHashCode, so renaming an instance that is a key in a hash collection changes its
        /// hash.
        /// </summary>
        private String m_board;
        private readonly String m_net;
        private NCNet? m_ncnet;

        public String? Board => m_board;
        public String Net    => m_net;

        public NCNet? NCNet => m_ncnet;

        /// <summary>
        /// For example, an unresolved reference with board "B" and net "N" gives "B.N", and one
        /// without a board gives "N".
        /// </summary>
        public String DisplayName
        {
            get
            {
                if (m_ncnet != null)
                    return m_ncnet.DisplayName;

                if (m_board == null)
                    return m_net;

                return m_board + "." + m_net;
            }
        }

        public bool Resolved => m_ncnet != null;

        public NetRef(String? board, String net)
        {
            m_board = board;
            m_net = net;
        }

        public NetRef(String net)
            : this(null, net) { }

        /// <summary>
        /// Returns null on success or when already resolved. On either error the reference stays
        /// unresolved, so a later call tries again.
        /// </summary>
        public Error? Resolve(NCCircuit circuit, NCBoard ncboard)
        {
            if (m_ncnet != null)
                return null;

            var board = ncboard;
            // An empty board name counts as no board, so the context board is used.
            if (!String.IsNullOrEmpty(m_board))
            {
                board = circuit.Boards.FirstOrDefault(b => b.Name == m_board);
                if (board == null)
                    return new Error($"Board {m_board} not found.");
            }

            m_ncnet = board.GetNet(m_net);
            if (m_ncnet == null)
                return new Error($"Net {m_net} not found on board {board.Name}.");

            return null;
        }

        public void Detach()
        {
            m_ncnet = null;
        }

        public void RenameBoard(String value)
        {
            m_board = value;
        }

        /// <summary>
        /// The board prefix appears only when it is requested and a board name exists. Each part is
        /// quoted separately, with the dot between them.
        /// </summary>
        public String WriteName(Boolean includeBoardName)
        {
            var sb = new StringBuilder();

            if (includeBoardName && m_board != null)
            {
                sb.Append(WriteContext.QuotePreambleName(m_board));
                sb.Append(".");
            }

            sb.Append(WriteContext.QuotePreambleName(m_net));

            return sb.ToString();
        }

        /// <summary>
        /// Unlike DisplayName, this always joins with a dot, so a reference without a board gives
        /// ".N".
        /// </summary>
        public override String ToString() => m_board + "." + m_net;

        public NetDescriptor ToDescriptor() => new NetDescriptor(Board, Net);

        /// <summary>
        /// Compares names with ordinal string equality and ignores whether either side is resolved.
        /// </summary>
        public bool Equals(NetRef? other)
        {
            if (other == null)
                return false;
            if (m_board != other.m_board)
                return false;
            if (m_net != other.m_net)
                return false;
            return true;
        }

        public override bool Equals(Object? obj) => Equals(obj as NetRef);

        public override int GetHashCode() => HashCode.Combine(m_board, m_net);
    }
}
