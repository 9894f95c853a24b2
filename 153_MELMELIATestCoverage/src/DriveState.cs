using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.TestCoverage
{
    /// <summary>
    /// A <see cref="DriveState"/> describes the drive state of a set of connected nets at a point in time.
    /// </summary>
    internal class DriveState : IEquatable<DriveState>
    {
        /// <summary>
        /// Order matters: Equals, GetHashCode and IsSameApartFromValueToDriveOnOneNet compare
        /// states position by position, so callers keep this list sorted by node index via
        /// SortNetStates.
        /// </summary>
        private readonly List<NetState> m_netStates;

        /// <summary>
        /// Cached hash, cleared by every mutator; any new method that edits m_netStates must also
        /// reset it or dictionary lookups go stale.
        /// </summary>
        private int? m_hashCode;

        public IReadOnlyList<NetState> NetStates => m_netStates;

        public DriveState()
        {
            m_netStates = new List<NetState>();
        }

        public DriveState(DriveState other)
        {
            // Copies the list, not the NetState items, so the two states can be edited
            // independently afterwards.
            m_netStates = new List<NetState>(other.m_netStates);
        }

        public void AddNetState(NetState netState)
        {
            m_netStates.Add(netState);
            m_hashCode = null;
        }

        public void RemoveNetState(NetState netState)
        {
            m_netStates.Remove(netState);
            m_hashCode = null;
        }

        public void SortNetStates(NCLogicBlock lb)
        {
            // Sort key is the node's index in the given block; two states built against different
            // blocks may order differently and then compare unequal.
            m_netStates.Sort((x, y) => lb.GetNodeIndex(x.Net).CompareTo(lb.GetNodeIndex(y.Net)));
            m_hashCode = null;
        }

        /// <summary>Returns true if the supernet of 'net' is being driven to any value via the logic in the logic block, and not via external drive or the JTAG interface</summary>
        public bool NetIsDrivenButNotThroughLogic(NCNetBase net)
        {
            // Matches on supernet, so any net joined to 'net' counts; despite the name, this
            // returns true exactly when logic drives it.
            return m_netStates.Any(s => s.LogicIsDriven && s.Net.SuperNet == net.SuperNet);
        }

        /// <summary>
        /// Returns true if the supernet of 'net' is being driven to 'value' via the logic in the logic block, and not via external drive or the JTAG interface
        /// </summary>
        public bool NetIsDrivenToValue(NCNetBase net, bool value)
        {
            return m_netStates.Any(s => s.LogicIsDriven && s.Net.SuperNet == net.SuperNet && s.ValueToDrive == value);
        }

        public NetState FindDrivenNetState(NCNetBase superNet)
        {
            return m_netStates.Find(n => n.LogicIsDriven && n.Net.SuperNet == superNet);
        }

        /// <summary>
        /// Returns true if 'other' has the same net drive states, with the exception of any differences on 'net', where the
        /// value driven must be different if one exists, but all other aspects of drive (logic driven, external/JTAG driven)
        /// must the same
        /// </summary>
        public bool IsSameApartFromValueToDriveOnOneNet(DriveState other, NCNetBase net)
        {
            // Relies on both lists being sorted the same way; a different count or order fails the
            // comparison even if the sets match.
            if (m_netStates.Count != other.m_netStates.Count)
            {
                return false;
            }

            NCNetBase superNet = net.SuperNet;

            for (int i = 0; i < m_netStates.Count; i++)
            {
                NetState thisNetState = m_netStates[i];
                NetState otherNetState = other.m_netStates[i];

                if (thisNetState.Net.SuperNet != otherNetState.Net.SuperNet)
                {
                    return false; // Not the same drive states
                }

                // For the target supernet, at least one of logic-driven or value must differ; for
                // every other supernet both must match exactly.
                if (thisNetState.Net.SuperNet == superNet)
                {
                    // This net, which we're hypothetically driving, we need to see how this differs to how we'd currently drive it
                    if (thisNetState.LogicIsDriven == otherNetState.LogicIsDriven && thisNetState.ValueToDrive == otherNetState.ValueToDrive)
                    {
                        return false; // We wouldn't alter the net's drive
                    }
                }
                else
                {
                    if (thisNetState.LogicIsDriven != otherNetState.LogicIsDriven || thisNetState.ValueToDrive != otherNetState.ValueToDrive)
                    {
                        return false; // Not the same drive states
                    }
                }
            }

            return true;
        }

        /// <summary>Returns a new drive state - which is the same as this one, except we also drive 'net' to 'driveValue'</summary>
        public DriveState WithExtraDrivenNet(NCLogicBlock lb, NCNetBase net, TTPinVal driveValue)
        {
            // Every entry on the supernet that is not already logic-driven to the value is
            // replaced, so duplicate entries are all rewritten.
            List<NetState> netsToRemove = new List<NetState>(); // In case the library adds duplicate states...
            List<NetState> netsToAdd = new List<NetState>();
            bool valueAsTrue = driveValue == TTPinVal.Logic1;
            bool found = false;
            bool foundNet = false;

            foreach (NetState netState in m_netStates.Where(s => s.Net.SuperNet == net.SuperNet))
            {
                foundNet = true;
                if (!netState.LogicIsDriven || netState.ValueToDrive != valueAsTrue)
                {
                    netsToRemove.Add(netState);
                    netsToAdd.Add(new NetState(netState.Net, true, valueAsTrue));
                    found = true;
                }
            }

            // Three outcomes: some entry needs changing (replace), no entry exists (add a new
            // one), or all entries already match (return this unchanged).
            if (found || !foundNet)
            {
                // Hypothetically drive this net by logic to the desired value
                DriveState driveState = new DriveState(this);
                if (found)
                {
                    foreach (NetState netState in netsToRemove)
                    {
                        driveState.m_netStates.Remove(netState);
                    }
                    driveState.m_netStates.AddRange(netsToAdd);
                }
                else if (!foundNet)
                {
                    // Adds 'net' itself, not its supernet, as the new entry's net.
                    driveState.m_netStates.Add(new NetState(net, true, valueAsTrue));
                }
                // Re-sorting keeps the copy in the order Equals and hashing depend on; AddRange
                // and Add append at the end.
                driveState.SortNetStates(lb);

                return driveState;
            }

            // Returns the same instance, so callers can detect "no change" by reference equality.
            return this; // We're already driving it by logic to the correct value
        }

        public bool Equals(DriveState other)
        {
            if (other == null)
            {
                return false;
            }

            int count = m_netStates.Count;
            if (count != other.m_netStates.Count)
            {
                return false;
            }

            for (int i = 0; i < count; i++)
            {
                // Element-wise and order-sensitive, matching GetHashCodeCore, which folds states
                // in list order.
                if (!m_netStates[i].Equals(other.m_netStates[i]))
                {
                    return false;
                }
            }

            return true;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DriveState);
        }

        public override int GetHashCode()
        {
            if (m_hashCode is null)
            {
                m_hashCode = GetHashCodeCore();
            }
            return m_hashCode.Value;
        }

        /// <summary>
        /// Uncached; use GetHashCode for repeated lookups.
        /// </summary>
        public int GetHashCodeCore()
        {
            HashCode hash = new HashCode();

            foreach (NetState state in m_netStates)
            {
                hash.Add(state);
            }

            return hash.ToHashCode();
        }

        public override string ToString()
        {
            StringBuilder brdr = new StringBuilder();
            bool first = true;

            foreach (NetState netState in m_netStates)
            {
                if (!first)
                {
                    brdr.Append(", ");
                }

                brdr.Append(netState.ToString());
                first = false;
            }

            return brdr.ToString();
        }
    }
}
