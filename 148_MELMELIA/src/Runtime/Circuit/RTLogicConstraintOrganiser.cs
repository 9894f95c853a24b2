/*
 * Groups logic constraints by the block node they apply to, so that everything constraining one
 * node can be printed together. The constructor walks the power constraints and then the non-power
 * constraints, and files each one into a per-node holder that keeps one slot per constraint type.
 * OutputText looks the node up and returns the holder's string form, or a one-line "no
 * constraints" message naming the node and its relevant net.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MELMELIA.Runtime.Circuit
{
    /// <summary>
    /// Helper to get all the constraints imposed on an RTLogicBlockNode from its relevant net
    /// </summary>
    public class RTLogicConstraintOrganiser
    {
        internal const string HeaderText = "Node     (Net)               State               (Derived from)";

        private readonly Dictionary<RTLogicBlockNode, ConstraintHolder> m_constraints
            = new Dictionary<RTLogicBlockNode, ConstraintHolder>();

        internal RTLogicConstraintOrganiser(
            List<RTLogicConstraint> powerConstraints, List<RTLogicConstraint> nonPowerConstraints)
        {
            // Power constraints come first in this sequence. For DriveValueOnly constraints, that
            // order decides which one takes the primary slot in the holder.
            foreach (RTLogicConstraint c in powerConstraints.Concat(nonPowerConstraints))
            {
                // A node gets a holder the first time it appears, and later constraints for the
                // same node go into that same holder.
                if (m_constraints.ContainsKey(c.Node))
                {
                    m_constraints[c.Node].AddConstraint(c);
                }
                else
                {
                    ConstraintHolder holder = new ConstraintHolder();
                    holder.AddConstraint(c);
                    m_constraints.Add(c.Node, holder);
                }
            }
        }

        internal string OutputText(RTLogicBlockNode node)
        {
            StringBuilder sb = new StringBuilder();
            // A node with no entry is not an error. It produces a message that uses DisplayName
            // from both the node and its RelevantNet.
            if (m_constraints.ContainsKey(node))
            {
                ConstraintHolder holder = m_constraints[node];
                sb.AppendLine(holder.ToString());
            }
            else
                sb.AppendFormat("{0} ({1}): no constraints on this node.\r\n", node.DisplayName, node.RelevantNet.DisplayName);
            return sb.ToString();
        }
        
        private class ConstraintHolder
        {
            public RTLogicConstraint DriveValueConstraint;
            public RTLogicConstraint OutputTypeConstraint;
            public RTLogicConstraint DriveValOrOutputTypeConstraint;
            public RTLogicConstraint OtherDriveValueSetConstraint;

            internal void AddConstraint(RTLogicConstraint c)
            {
                switch (c.ConstraintType)
                {
                    // The first DriveValueOnly constraint is kept in DriveValueConstraint. Each
                    // later one overwrites OtherDriveValueSetConstraint, so with three such
                    // constraints the second is lost and the third is kept.
                    case RTLogicConstraintType.DriveValueOnly:
                        if (DriveValueConstraint == null)
                            DriveValueConstraint = c;
                        else
                            OtherDriveValueSetConstraint = c;
                        break;
                    case RTLogicConstraintType.OutputTypeOnly:
                        // This slot holds a single constraint, so a later constraint of this type
                        // replaces an earlier one.
                        OutputTypeConstraint = c;
                        break;
                    case RTLogicConstraintType.DriveValueOrOutput:
                        DriveValOrOutputTypeConstraint = c;
                        break;
                    default:
                        // Any other constraint type throws, which makes the whole organiser
                        // constructor fail.
                        throw new System.InvalidOperationException("Unexpected constraint type");
                }
            }

        }

    }
}
