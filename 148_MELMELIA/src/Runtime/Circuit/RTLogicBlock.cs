using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MELMELIA.NetClasses;
using MELMELIA.Common;
using MELMELIA.ConnectionTest;
using ProtoBuf;
using System.Linq;
using System.Text;

namespace MELMELIA.Runtime.Circuit
{
    [ProtoContract(AsReferenceDefault = true)]
    public partial class RTLogicBlock
    {
        [ProtoMember(1, AsReference=true)]
        readonly List<RTLogicBlockNode> m_nodes = new List<RTLogicBlockNode>();
        [ProtoMember(2, AsReference = true)]
        readonly List<RTLogicConstraint> m_powGndConstraints = new List<RTLogicConstraint>();
        [ProtoMember(3, AsReference = true)]
        readonly List<RTLogicConstraint> m_nonPowGndconstraints = new List<RTLogicConstraint>();

        ReadOnlyCollection<RTLogicBlockNode> m_readOnlyNodes = null;

        /// <summary>
        /// This caches the answer on first read. Nothing shown resets it, so later changes to nets
        /// or states do not change it.
        /// </summary>
        bool? m_haveBlockControl;

        [ProtoMember(4)]
        readonly RTTruthTable m_rtTruthTable;

        readonly List<RTLogicConstraint> m_clearedReadConstraints = new List<RTLogicConstraint>();

        readonly List<RTLogicConstraint> m_clearedWriteWhilstReadConstraints = new List<RTLogicConstraint>();

        List<RTLogicBlockNode> m_unneededNodes = new List<RTLogicBlockNode>();

        List<RTLogicBlockNode> m_cachedEnNodes;
        List<RTLogicBlockNode> m_cachedDirNodes;

        bool[] m_usedRows;

        [ProtoMember(5)]
        public readonly int Id;

        [ProtoMember(6)]
        public readonly RTCircuit Circuit;

        internal LogicDynamicCore StoredState;

        [ProtoMember(7)]
        public bool LinkLogicSetupDone = false;

        public TTPinVal[] CurrentNodeStates;

        [ProtoMember(8)]
        public readonly string NodesListString;

        public int CurrentActiveOutputCount
        {
            get
            {
                int returnVal = 0;
                foreach (TTPinVal tpinval in CurrentNodeStates)
                {
                    if ((tpinval.IsOutput()) && (tpinval != TTPinVal.TT_Z))
                    {
                        returnVal++;
                    }
                }
                return returnVal;

            }
        }

        public int ConstrainedNumTTRows => m_rtTruthTable.ConstrainedNumRows;

        public int NonBaseConstraintCount
            => m_nonPowGndconstraints.Count(c => !c.IsConnTestConstantConstraint);

        public IEnumerable<RTLogicConstraint> NonPwrGndConstraints => m_nonPowGndconstraints;

        public int CurrentlySelectedRowIndex { get; private set; }

        public bool HaveBlockControl
        {
            get
            {
                if (m_haveBlockControl.HasValue)
                {
                    return m_haveBlockControl.Value;
                }

                // The answer is based on the current row's input pins, so reading it before a row
                // is selected gives a result from an empty state.
                for (int i = 0; i < m_nodes.Count; i++)
                {
                    TTPinVal pinVal = CurrentNodeStates[i];
                    if (pinVal.IsInput())
                    {
                        RTLogicBlockNode n = m_nodes[i];
                        if (n.RelevantNet.IsLogicNet && !n.RelevantNet.IsPowerGround || n.RelevantNet.DontTouch || n.RelevantNet.HasExcludedDevice)
                        {
                            m_haveBlockControl = false;
                            return false;
                        }

                        bool hasOutputCapablePin = false;
                        foreach (IActivePin p in n.RelevantNet.Pins)
                        {
                            if (p.IsOutputReady)
                            {
                                hasOutputCapablePin = true;
                                break;
                            }
                            // Test device pins must be considered as output capable in case the net is a floating net
                            else if (p.Component.IsTestComponent)
                            {
                                hasOutputCapablePin = true;
                                break;
                            }
                        }
                        if (!hasOutputCapablePin)
                        {
                            m_haveBlockControl = false;
                            return false;
                        }
                    }
                }
                m_haveBlockControl = true;
                return true;
            }
        }

        public ReadOnlyCollection<RTLogicBlockNode> Nodes
        {
            get
            {
                if (m_readOnlyNodes == null)
                {
                    m_readOnlyNodes = m_nodes.AsReadOnly();
                }

                return m_readOnlyNodes;
            }
        }

        public List<RTLogicBlockNode> RemovedNodes
            => new List<RTLogicBlockNode>(m_unneededNodes);

        public List<RTLogicBlockNode> EnableControlNodes
        {
            get
            {
                if (m_cachedEnNodes == null)
                {
                    // The enable and direction node lists are cached once and never rebuilt. The
                    // node list is fixed after construction.
                    m_cachedEnNodes = Nodes.Where(n => n.IsEnablePin).ToList();
                }
                return m_cachedEnNodes;
            }
        }

        public List<RTLogicBlockNode> DirectionControlNodes
        {
            get
            {
                if (m_cachedDirNodes == null)
                {
                    m_cachedDirNodes = Nodes.Where(n => n.IsDirectionPin).ToList();
                }
                return m_cachedDirNodes;
            }
        }

        public IEnumerable<RTLogicConstraint> ClearedWriteWhilstReadConstraints => m_clearedWriteWhilstReadConstraints;

        #region Setup and Instantiation Methods

        private RTLogicBlock()
        {
        }

        /// <summary>
        /// This method is called automatically by protobuf-net after deserialization, and effectively takes the place of a constructor
        /// </summary>
        [ProtoAfterDeserialization]
        private void OnDeserialization()
        {
            // Node states are not serialized, so the array is rebuilt to match the node count. The
            // truth table still needs PostDeserialize.
            this.CurrentNodeStates = new TTPinVal[m_nodes.Count];
        }

        internal void PostDeserialize()
        {
            m_rtTruthTable.PostDeserialize();
        }

        internal RTLogicBlock(NCLogicBlock ncLogicBlock, RTCircuit circuit, List<RTLogicBlockNode> nodes, List<RTLogicBlockNode> unneededNodes, List<RTLogicConstraint> pwrGndConstraints, RTTruthTableFactory truthTableFactory)
        {
            this.Id = ncLogicBlock.Id;
            this.Circuit = circuit;
            this.NodesListString = ncLogicBlock.NodesListAsString;

            this.m_nodes = nodes;
            this.m_unneededNodes = unneededNodes;
            this.m_powGndConstraints = pwrGndConstraints;

            // The truth table is built from this block, so Id, Circuit and m_nodes must be set
            // before it.
            this.m_rtTruthTable = truthTableFactory.BuildRTTruthTable(this);
            DeterminePreferences();

            this.CurrentNodeStates = new TTPinVal[m_nodes.Count];

            // Nets are linked to the block last, after its state exists.
            UpdateCircuit();
        }

        public RTLogicBlockNode GetRTNode(RTNet net)
        {
            foreach (RTLogicBlockNode node in Nodes)
            {
                if (node.RelevantNet == net)
                {
                    return node;
                }
            }

            return null;
        }

        public void SetBlockDisabled()
        {
            foreach (RTLogicBlockNode node in EnableControlNodes)
            {
                TTPinVal ttDisableVal = node.DisableValue;
                // Any disable value other than TT_1 is driven Low.
                DriveValue driveDisableVal = ttDisableVal == TTPinVal.TT_1 ? DriveValue.High : DriveValue.Low;
                RTLogicConstraint c = new RTLogicConstraint(node, driveDisableVal);
                AddConstraint(c, true);
            }
        }
        #endregion

        #region Methods to get or update various states

        /// <summary>
        /// Overwrites CurrentTruthTableRow with the  Nth Valid TT row in the circuit block's TT.
        /// </summary>
        /// <param name="n">The number of the TT row wanted</param>
        /// <returns>The index in the logic block's TT of the row set</returns>
        public int SetNthValidUnusedTTValue(int n)
        {
            return SetNthValidTTValue(n, true);
        }

        /// <summary>
        /// Overwrites CurrentTruthTableRow with the  Nth Valid TT row in the circuit block's TT.
        /// </summary>
        /// <param name="n">The number of the TT row wanted</param>
        /// <returns>The index in the logic block's TT of the row set</returns>
        public int SetNthValidTTValue(int n)
        {
            return SetNthValidTTValue(n, false);
        }

        /// <summary>
        /// n is zero-based and counts only available rows, wrapping around the table when needed.
        /// For example, with 5 rows where only rows 1, 3 and 4 are available, n = 1 selects row 3.
        /// n = 4 goes round once more and selects row 3 again. This means n may be larger than
        /// ConstrainedNumTTRows.
        /// </summary>
        private int SetNthValidTTValue(int n, bool preferUnused)
        {
            int ttRowIdx = 0; //first line number

            // The count starts at -1 so that the first available row found makes count 0, which
            // matches n = 0.
            int count = -1;
            TTPinVal[] cachedRow = null;

            // With no available rows the scan below could never finish, so this case is rejected
            // before it starts.
            if (ConstrainedNumTTRows == 0)
            {
                throw new RTCircuitSetupException("Unable to reach a valid state in truthtable");
            }

            // If every available row is already marked used, filtering on used rows would never
            // find one, so the preference is dropped.
            if (preferUnused && UnusedAvailableRowCount() == 0)
            {
                preferUnused = false;
            }
            int numRows = m_rtTruthTable.NumRows;
            while (count < n)
            {
                // m_usedRows must have been sized by ResetUsedRows before preferUnused is used.
                if (!m_rtTruthTable.RowAvailable(ttRowIdx) || (preferUnused && m_usedRows[ttRowIdx]))
                {
                    ttRowIdx++;
                    if (ttRowIdx >= numRows)
                    {
                        ttRowIdx = 0;
                    }
                    continue;
                }
                cachedRow = m_rtTruthTable.GetCachedRow(ttRowIdx);
                count++;
                ttRowIdx++;
                if (ttRowIdx >= numRows)
                {
                    ttRowIdx = 0;
                }
            }

            for (int i = 0; i < m_nodes.Count; i++)
            {
                CurrentNodeStates[i] = cachedRow[i];
            }
            // The current state no longer comes from the default row, so the next PickDefaultState
            // must pick the default row again.
            m_rtTruthTable.IsDefaultIndexDirty = true;

            // ttRowIdx has already moved one row past the selected row. If it wrapped to 0, the
            // selected row is the last row of the table. For example, with numRows = 5, selecting
            // row 4 leaves ttRowIdx at 0 and gives 4.
            if (ttRowIdx > 0)
            {
                CurrentlySelectedRowIndex = ttRowIdx - 1;
            }
            else
            {
                CurrentlySelectedRowIndex = numRows - 1;
            }
            return CurrentlySelectedRowIndex;
        }

        /// <summary>
        /// Sets CurrentTruthTableRow to the row specified - the LB's next truthtable state.
        /// </summary>
        /// <param name="curRow">The index of the current row</param>
        /// <returns>The new current row index</returns>
        public int WalkNextTTValue(int curRow)
        {
            return WalkNextTTValue(curRow, true);
        }

        public int WalkNextTTValue(int curRow, bool forwards)
        {
            return WalkNextTTValue(curRow, forwards, false);
        }

        /// <summary>
        /// The search starts with the row next to curRow, in the chosen direction, and wraps at
        /// either end. curRow itself can only be chosen again after a full lap.
        /// </summary>
        public int WalkNextTTValue(int curRow, bool forwards, bool preferUnused)
        {
            int rowIndex = curRow;
            int startRow = rowIndex;
            TTPinVal[] theRow = null;

            // Loop until truthain
            bool done = false;
            while (!done)
            {
                // Work out the index
                if (forwards)
                {
                    rowIndex++;
                    if (rowIndex >= m_rtTruthTable.NumRows)
                    {
                        rowIndex = 0;
                    }
                }
                else
                {
                    rowIndex--;
                    if (rowIndex < 0)
                    {
                        rowIndex = m_rtTruthTable.NumRows - 1;
                    }
                }

                // After a full lap finds no unused row, the search drops the unused-row preference
                // and keeps walking. The start row can then be accepted on the next lap.
                if (rowIndex == startRow && preferUnused)
                {
                    preferUnused = false;
                    continue;
                }

                // There is no limit on this loop: at least one available row must exist.
                if (m_rtTruthTable.RowAvailable(rowIndex) && (!preferUnused || (preferUnused && !m_usedRows[rowIndex])))
                {
                    theRow = m_rtTruthTable.GetCachedRow(rowIndex);
                    done = true;
                }
            }

            // Write the value
            for (int i = 0; i < m_nodes.Count; i++)
            {
                CurrentNodeStates[i] = theRow[i];
            }
            m_rtTruthTable.IsDefaultIndexDirty = true;

            CurrentlySelectedRowIndex = rowIndex;
            return rowIndex;
        }

        /// <summary>
        /// This walks the rows in the order given by RankedRowIndices, not in table order. curRow
        /// is mapped to its position in that ranking. If curRow is not in the ranking, IndexOf
        /// returns -1, and the walk starts from the top-ranked row.
        /// </summary>
        public int WalkNextTTValueInPreferenceOrder(int curRow)
        {
            int curRowIndex = m_rtTruthTable.RankedRowIndices.IndexOf(curRow);
            int rowIndex = -1;
            TTPinVal[] theRow = null;

            // Loop until truthable
            bool done = false;
            while (!done)
            {
                // Work out the index
                if (++curRowIndex >= m_rtTruthTable.NumRows)
                {
                    curRowIndex = 0;
                }

                rowIndex = m_rtTruthTable.RankedRowIndices[curRowIndex];

                if (m_rtTruthTable.RowAvailable(rowIndex))
                {
                    theRow = m_rtTruthTable.GetCachedRow(rowIndex);
                    done = true;
                }
            }

            // Write the value
            for (int i = 0; i < m_nodes.Count; i++)
            {
                CurrentNodeStates[i] = theRow[i];
            }

            m_rtTruthTable.IsDefaultIndexDirty = true;
            CurrentlySelectedRowIndex = rowIndex;
            return rowIndex;
        }

        /// <summary>
        /// Sets up the nets which the logic controls to be driven whenever possible during the current test
        /// in order to stop floating nets acting as antennas and potentially generating false results.
        /// </summary>
        public void PickDefaultState(CTMode mode, int noTests)
        {
            // The default row must be in place before nets are driven from CurrentNodeStates. If
            // the block has no control, nothing is driven, but the default state is still
            // selected.
            PickDefaultState(); //ensure CurrentTTRow is from a good row
            if (!HaveBlockControl)
            {
                return;
            }

            for (int i = 0; i < m_nodes.Count; i++)
            {
                RTLogicBlockNode n = m_nodes[i];
                if (n.RelevantNet == null)
                {
                    continue;
                }
                if (n.RelevantNet.ConnTest[mode] == null)
                {
                    continue;
                }
                // This skips nets that are already drivable in DC and AC modes.
                if ((mode == CTMode.DC || mode == CTMode.AC) && n.RelevantNet.ACDCJtagDriveOK)
                {
                    continue;
                }
                TTPinVal pinVal = CurrentNodeStates[i];
                if (pinVal == TTPinVal.TT_1 || pinVal == TTPinVal.TT_NOT0) // 1 or NOT 0
                {
                    n.RelevantNet.ConnTest[mode].SetBufferOrConst(noTests, CTNetDrive.DRIVE_1);
                }
                else if (pinVal == TTPinVal.TT_0 || pinVal == TTPinVal.TT_NOT1 || // 0 or NOT 1
                         pinVal == TTPinVal.TT_X && !n.RelevantNet.IsPowerGround) // Don't care and not explicitly constrained to a driven rail
                {
                    n.RelevantNet.ConnTest[mode].SetBufferOrConst(noTests, CTNetDrive.DRIVE_0);
                }
                else
                {
                    continue;
                }
            }
        }

        // PickDefaultState picks the refined state which is likely to be the most desirable.
        public void PickDefaultState()
        {
            // Choose the most desirable row
            if (!m_rtTruthTable.IsDefaultIndexDirty)
            {
                return;
            }
            m_rtTruthTable.IsDefaultIndexDirty = false;

            TTPinVal[] pickedRow = m_rtTruthTable.PickDefaultRow();
            // DefaultRowIndex is read after PickDefaultRow, which may refresh it.
            CurrentlySelectedRowIndex = m_rtTruthTable.DefaultRowIndex;

            for (int i = 0; i < m_nodes.Count; i++)
            {
                CurrentNodeStates[i] = pickedRow[i];
            }
        }

        /// <summary>
        /// Returns false when an identical constraint is already on the node. In strict mode, it
        /// also returns false when the new constraint leaves no valid rows; the constraint is then
        /// rolled back, unless it is a power/ground constraint, which stays. In non-strict mode, it
        /// displaces older scanned constraints that conflict with it, and afterwards removes
        /// related preferences.
        /// </summary>
        public bool AddConstraint(RTLogicConstraint constraint, bool isStrict)
        {
            if (constraint.Node == null)
            {
                throw new ArgumentNullException("constraint", "constraint must apply to a valid node");
            }

            // Remove conflicting constraints except for power/gnd and connTest constants
            if (!constraint.IsPwrGndConstraint && !constraint.IsConnTestConstantConstraint)
            {
                RTLogicConstraint oldDriveConstraint = null;
                RTLogicConstraint oldOutputTypeConstraint = null;
                RTLogicConstraint oldDriveOrOutputConstraint = null;
                foreach (RTLogicConstraint c in m_nonPowGndconstraints)
                {
                    if (c.Node == constraint.Node)
                    {
                        RTLogicConstraintType type = c.ConstraintType;
                        // An identical constraint on the same node is a no-op, so duplicates never
                        // enter the list.
                        if (constraint.ConstraintType == type && constraint.Value == c.Value && constraint.OutputType == c.OutputType)
                        {
                            return false;
                        }
                        // Only constraints already marked as scanned are replaced in non-strict
                        // mode. Unscanned ones stay, and may leave the block with no valid rows.
                        if (!isStrict && c.HasBeenScanned)
                        {
                            if (type == RTLogicConstraintType.DriveValue)
                            {
                                oldDriveConstraint = c;
                            }
                            else if (type == RTLogicConstraintType.OutputTypeOnly)
                            {
                                oldOutputTypeConstraint = c;
                            }
                            else if (type == RTLogicConstraintType.DriveValueOrOutput)
                            {
                                oldDriveOrOutputConstraint = c;
                            }
                        }
                    }
                }
                if (oldDriveConstraint != null)
                {
                    // An old drive-value constraint is removed only when the new one is a drive
                    // value, or when it is an output-type constraint and an old output-type
                    // constraint also exists. Otherwise the old constraint is still recorded
                    // below, but it stays in force.
                    if (constraint.ConstraintType == RTLogicConstraintType.DriveValue ||
                        (constraint.ConstraintType == RTLogicConstraintType.OutputTypeOnly && oldOutputTypeConstraint != null))
                    {
                        RemoveConstraint(oldDriveConstraint);
                    }

                    // Write-whilst-reading constraints keep what they displaced, so
                    // ToggleWriteWhilstReadingConstraints can swap these back in.
                    if (constraint.IsWriteWhilstReadingConstraint)
                    {
                        constraint.SwappedOutConstraints.Add(oldDriveConstraint);
                    }
                    else if (Circuit.LogicDebugEnabled)
                    {
                        constraint.AddOverriddenConstraint(oldDriveConstraint);
                    }
                }

                if (oldOutputTypeConstraint != null && constraint.ConstraintType == RTLogicConstraintType.OutputTypeOnly)
                {
                    RemoveConstraint(oldOutputTypeConstraint);
                    if (constraint.IsWriteWhilstReadingConstraint)
                    {
                        constraint.SwappedOutConstraints.Add(oldOutputTypeConstraint);
                    }
                    else if (Circuit.LogicDebugEnabled)
                    {
                        constraint.AddOverriddenConstraint(oldOutputTypeConstraint);
                    }
                }

                if (oldDriveOrOutputConstraint != null)
                {
                    RemoveConstraint(oldDriveOrOutputConstraint);
                    if (constraint.IsWriteWhilstReadingConstraint)
                    {
                        constraint.SwappedOutConstraints.Add(oldDriveOrOutputConstraint);
                    }
                    else if (Circuit.LogicDebugEnabled)
                    {
                        constraint.AddOverriddenConstraint(oldDriveOrOutputConstraint);
                    }
                }
            }

            // Add requested constraint in
            if (constraint.IsPwrGndConstraint)
            {
                m_powGndConstraints.Add(constraint);
            }
            else
            {
                m_nonPowGndconstraints.Add(constraint);
            }

            // The constraint must already be in its list before rows are extracted, because
            // RemoveConstraint looks it up there to give the rows back.
            m_rtTruthTable.ExtractConstrainedRows(constraint);

            if ((ConstrainedNumTTRows == 0) && (isStrict))
            {
                // Undo the action
                if (!constraint.IsPwrGndConstraint)
                {
                    RemoveConstraint(constraint);
                }
                return false;
            }

            // Non-strict adds relax related constraints afterwards. Only scanned constraints are
            // removed, as the check at the end shows.
            if (!isStrict)
            {
                List<RTLogicConstraint> removalConstraints = new List<RTLogicConstraint>();

                // Remove conflicting preferences
                if (constraint.Node.IsEnablePin)
                {
                    // We must remove all of the constraints on the affected block's nodes
                    IEnumerable<RTLogicConstraint> overiddenConstraints = m_nonPowGndconstraints.Where(c => constraint.Node.EnableControlledNodes.Contains(c.Node));
                    removalConstraints.AddRange(overiddenConstraints);
                }
                else if (constraint.Node.IsDirectionPin)
                {
                    // We must remove all of the constraints on the affected block's nodes
                    IEnumerable<RTLogicConstraint> overiddenConstraints = m_nonPowGndconstraints.Where(c => constraint.Node.DirectionControlledNodes.Contains(c.Node));
                    removalConstraints.AddRange(overiddenConstraints);
                }
                else
                {
                    // For the enables we have to check all the constraints on all the direction nodes in the circuit
                    foreach (RTLogicBlockNode dirNode in EnableControlNodes)
                    {
                        if (dirNode.EnableControlledNodes.Contains(constraint.Node))
                        {
                            // This constraint changes the state of this dirctionNode - check the existing constraints for the node
                            foreach (RTLogicConstraint dirPinConstraint in m_nonPowGndconstraints)
                            {
                                if (dirNode == dirPinConstraint.Node)
                                {
                                    if (constraint.OutputType == TTOutputType.BiDirectional && IsAsymOutputNode(constraint.Node))
                                    {
                                        // We can do nothing, this node can cause drivers to occur on both sides
                                        // Even if nothing drives the other side, it may still be write enabled and let values
                                        // be written from elsewhere.
                                    }
                                    else
                                    {
                                        // We have to remove any direction pin constraint to free up as many rows as possible again                                    
                                        if (ConstrainedNumTTRows == 0)
                                        {
                                            removalConstraints.Add(dirPinConstraint);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Just Loop over all the direction nodes in the circuit
                    foreach (RTLogicBlockNode dirNode in DirectionControlNodes)
                    {
                        // If constraint is on a node which is controlled by dirNode
                        if (dirNode.DirectionControlledNodes.Contains(constraint.Node))
                        {
                            // loop over current constraints on the dirNode looking for constraints on the dirNode and ones control
                            foreach (RTLogicConstraint dirPinConstraint in m_nonPowGndconstraints)
                            {
                                // We always need to remove constraints on the relevent direction node
                                if (dirNode == dirPinConstraint.Node)
                                {
                                    removalConstraints.Add(dirPinConstraint);
                                }
                                // We now check constraints on the controlled nodes
                                else if (dirNode.DirectionControlledNodes.Contains(dirPinConstraint.Node))
                                {
                                    // A constraint on the direction controlled node is not affecting the connTest flow
                                    // If the constraint marks the direction controlled node as one which does not need to be set then we should remove it
                                    // in order to get optimal bypass performance across the whole direction range
                                    if (dirPinConstraint.SetAsOtherInputs)
                                    {
                                        removalConstraints.Add(dirPinConstraint);
                                    }

                                    // The constraint of type BiDirectional, needs to be relaxed temporarily if we don't have any valid rows
                                    // However we can't remove it completely as sometimes just the removal of this constraint doesn't do it in which case
                                    // we rely on restoring prior to reporting no valid rows.
                                    if (ConstrainedNumTTRows == 0 &&
                                        dirPinConstraint.OutputType == TTOutputType.BiDirectional &&
                                        constraint.OutputType == TTOutputType.OutputOnly)
                                    {
                                        removalConstraints.Add(dirPinConstraint);
                                    }
                                }
                            }
                        }
                    }

                    // Power / Ground constraints need to be double checked and if needbe have SetAsOtherInput constraints on controlled nodes removed
                    foreach (RTLogicConstraint powConstraint in m_powGndConstraints)
                    {
                        if (powConstraint.Node.DirectionControlledNodes.Contains(constraint.Node))
                        {
                            foreach (RTLogicConstraint c in m_nonPowGndconstraints)
                            {
                                if (powConstraint.Node.DirectionControlledNodes.Contains(c.Node) &&
                                    c.SetAsOtherInputs &&
                                    c.HasBeenScanned)
                                {
                                    {
                                        removalConstraints.Add(c);
                                    }
                                }
                            }
                        }
                        if (powConstraint.Node.EnableControlledNodes.Contains(constraint.Node))
                        {
                            foreach (RTLogicConstraint c in m_nonPowGndconstraints)
                            {
                                if (powConstraint.Node.EnableControlledNodes.Contains(c.Node) &&
                                    c.SetAsOtherInputs &&
                                    c.HasBeenScanned)
                                {
                                    {
                                        removalConstraints.Add(c);
                                    }
                                }
                            }
                        }

                    }
                }

                // The removals are collected first and applied afterwards, because
                // RemoveConstraint changes m_nonPowGndconstraints while the loops above enumerate
                // it.
                foreach (RTLogicConstraint c in removalConstraints)
                {
                    if (c.HasBeenScanned)
                    {
                        RemoveConstraint(c);
                        if (Circuit.LogicDebugEnabled)
                        {
                            constraint.AddOverriddenConstraint(c);
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Adds a constraint back again rather than changing the underlying value of a previous constraint
        /// Used only by XJEase to backtrack and change assumptions around, all constraints on nodes and conflicts
        /// should have been removed before calling this.
        /// </summary>
        private void RestoreConstraint(RTLogicConstraint constraint)
        {
            // Unlike AddConstraint, this performs no conflict checks and no undo. The caller must
            // have cleared any conflicting constraints beforehand.
            if (constraint.Node == null)
            {
                throw new ArgumentNullException(String.Format("constraint must apply to a valid node ({0} not valid)",
                                                              constraint.Node));
            }
            if (constraint.IsPwrGndConstraint)
            {
                throw new ArgumentException(String.Format("Restore not supported for power constraint:\n({0})", constraint));
            }
            if (constraint.IsConnTestConstantConstraint)
            {
                throw new ArgumentException(String.Format("ConnTest constant constraints should not be present when running XJEase:\n{0}", constraint));
            }

            // Add requested constraint in
            m_nonPowGndconstraints.Add(constraint);
            m_rtTruthTable.ExtractConstrainedRows(constraint);
        }

        /// <summary>
        /// Add a preference without forcing what the value must be. Conflicting constraints on the node 
        /// are temporarily removed overwritten with the new preference, and if this results in 0 valid states
        /// restored.
        /// </summary>
        public void AddXJEasePreference(RTLogicConstraint c)
        {
            // Only scanned constraints on the same node are removed. An old output-type constraint
            // is removed only when the new one is also output-type only.
            if (!c.IsPwrGndConstraint && !c.IsConnTestConstantConstraint)
            {
                // Remove conflicting constraints for the same node
                RTLogicConstraint oldOutputTypeConstraint = null;
                RTLogicConstraint oldDriveConstraint = null;
                RTLogicConstraint oldDriveOrOutputConstraint = null;
                foreach (RTLogicConstraint oldC in m_nonPowGndconstraints)
                {
                    if (oldC.Node == c.Node)
                    {
                        RTLogicConstraintType type = oldC.ConstraintType;
                        if (oldC.HasBeenScanned)
                        {
                            if (type == RTLogicConstraintType.DriveValue)
                            {
                                oldDriveConstraint = oldC;
                            }
                            else if (type == RTLogicConstraintType.OutputTypeOnly)
                            {
                                oldOutputTypeConstraint = oldC;
                            }
                            else if (type == RTLogicConstraintType.DriveValueOrOutput)
                            {
                                oldDriveOrOutputConstraint = oldC;
                            }
                        }
                    }
                }
                if (oldDriveConstraint != null)
                {
                    RemoveConstraint(oldDriveConstraint);
                }
                if (oldOutputTypeConstraint != null && c.ConstraintType == RTLogicConstraintType.OutputTypeOnly)
                {
                    RemoveConstraint(oldOutputTypeConstraint);
                }
                if (oldDriveOrOutputConstraint != null)
                {
                    RemoveConstraint(oldDriveOrOutputConstraint);
                }
            }
            // The preference goes to the truth table, not into the constraint list.
            m_rtTruthTable.AddXJEasePreference(c);
        }

        /// <summary>
        /// This method is INTENTIONALLY hidden from XJWin as removing it created weird antennas because the backtracking
        /// algorithm would then potentially not be able to get back to a highly desirable state.
        /// Do not expose this.
        /// </summary>
        public void RemoveConstraint(RTLogicConstraint c)
        {
            int index = m_nonPowGndconstraints.IndexOf(c);
            if (index == -1)
            {
                return;
            }

            // Update the truth table
            foreach (int rowInd in c.AttachedRows)
            {
                // If c is the last constraint, no later constraint can own the row, so it goes
                // straight back into the table. This is why RevertToStoredLogicState removes from
                // the end.
                if (index == m_nonPowGndconstraints.Count - 1)
                {
                    m_rtTruthTable.ReInsertRow(rowInd);
                    continue;
                }
                // More constraints to check
                TTPinVal[] testRow = m_rtTruthTable.GetCachedRow(rowInd);
                bool otherConstraintBlocksRow = false;
                for (int i = index + 1; i < m_nonPowGndconstraints.Count; i++)
                {
                    if (otherConstraintBlocksRow)
                    {
                        break;
                    }
                    if (m_nonPowGndconstraints[i].ConflictsWith(testRow[m_nonPowGndconstraints[i].Node.NodeIndex]))
                    {
                        otherConstraintBlocksRow = true;
                        // The blocking constraint now owns the row, so removing it later will
                        // bring the row back.
                        m_nonPowGndconstraints[i].AttachedRows.Add(rowInd);
                    }
                }
                if (!otherConstraintBlocksRow)
                {
                    m_rtTruthTable.ReInsertRow(rowInd);
                }
            }
            // Clear the rows so the same constraint object can be added again with a fresh set of
            // excluded rows.
            c.AttachedRows.Clear();

            // Remove the constraint
            m_nonPowGndconstraints.RemoveAt(index);
        }


        /// <summary>
        /// Remove currently applied constraints on nodes. Used for XJEase when traversing state
        /// One of the key differences between this and scan is that for XJEase we don't set truth
        /// table row values when we finish picking values for a given interval / iteration.
        /// </summary>
        public List<RTLogicConstraint> ClearTemporaryConstraints()
        {
            var clearedConstraints = new List<RTLogicConstraint>();

            // RemoveConstraint shifts later entries down, so the index is stepped back to revisit
            // the same slot. Constant constraints survive and are not returned.
            for (int i = 0; i < m_nonPowGndconstraints.Count; i++)
            {
                RTLogicConstraint c = m_nonPowGndconstraints[i];
                if (!c.IsConnTestConstantConstraint)
                {
                    clearedConstraints.Add(c);
                    RemoveConstraint(c);
                    i--;
                }
            }
            return clearedConstraints;
        }

        /// <summary>
        /// Clear the connTest specfic constraints that are no longer required.
        /// The runtime needs to know which logic blocks were involved in this stage in order to
        /// run the post processing stage of constant pin handling (handles opens) but that can use
        /// a data structure specifically designed for it.
        /// </summary>
        public void ClearConnTestConstraints()
        {
            for (int i = 0; i < m_nonPowGndconstraints.Count; i--, i++)
            {
                // List size changes so we compensate for that.
                RTLogicConstraint c = m_nonPowGndconstraints[i];
                RemoveConstraint(c);
            }
            // Remembered read and write-whilst-read constraints are forgotten here, so they cannot
            // be toggled back afterwards.
            m_clearedReadConstraints.Clear();
            m_clearedWriteWhilstReadConstraints.Clear();
        }

        public void ClearXJEaseImplicitConstraints()
        {
            for (int i = 0; i < m_nonPowGndconstraints.Count; i++)
            {
                RTLogicConstraint c = m_nonPowGndconstraints[i];
                if (c.IsXJEaseImplicitConstraint)
                {
                    RemoveConstraint(c);
                    i--;
                }
            }
        }

        /// <summary>
        /// Any input pins which have been set because the other pin to them changes whether they
        /// are inputs or outputs can have their constraints removed if the direction pin has changed
        /// to outputs (in which case they can potentially be written without needing to make this
        /// constraint).
        /// Used for safe bitstream.
        /// </summary>
        public void ClearConstraintsSetForInputsWhichAreNowOutputs()
        {
            for (int i = 0; i < m_nonPowGndconstraints.Count; i++)
            {
                RTLogicConstraint c = m_nonPowGndconstraints[i];
                if (c.SetAsOtherInputs)
                {
                    // This is decided from the current row, so the result depends on which row was
                    // selected last.
                    if (CurrentNodeStates[c.Node.NodeIndex].IsOutput())
                    {
                        RemoveConstraint(c);
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// Any node which have been set because they are necessary for other behaviour but
        /// which are otherwise not constrained can have their constraints removed to make
        /// at least one valid row for the block if there are no valid rows in it.
        /// Used for safe bitstream.
        /// </summary>
        public void TryToMakeRowsAvailable()
        {
            for (int i = 0; i < m_nonPowGndconstraints.Count; i++)
            {
                RTLogicConstraint c = m_nonPowGndconstraints[i];
                if (c.SetAsOtherInputs && c.HasBeenScanned)
                {
                    RemoveConstraint(c);
                    i--;
                }
            }
        }

        /// <summary>
        /// Reading constraints are removed and remembered with false, then re-added non-strictly
        /// with true. Calling false twice in a row loses the first set, because the list is cleared
        /// first.
        /// </summary>
        public void ToggleReadingConstraints(bool areAddingBack)
        {
            if (areAddingBack)
            {
                foreach (RTLogicConstraint c in m_clearedReadConstraints)
                {
                    AddConstraint(c, false);
                }
                m_clearedReadConstraints.Clear();
            }
            else
            {
                m_clearedReadConstraints.Clear();
                for (int i = 0; i < m_nonPowGndconstraints.Count; i++)
                {
                    RTLogicConstraint c = m_nonPowGndconstraints[i];
                    if (c.IsReadingConstraint)
                    {
                        m_clearedReadConstraints.Add(c);
                        RemoveConstraint(c);
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// The constraints are removed when we create constraint A, number of rows invalid
        /// because of it are not recorded in individual constraints, they are recorded in
        /// the truth table but equally cannot be reinstated as there is no knowledge of whether
        /// the row is invalid for a single constraint in isolation or made invalid by another
        /// constraint only temporarily.
        ///
        /// Furthermore when we restore the constraint we have to make the change before creating
        /// another constraint which we would have removed before the constraint we are restoring.
        /// </summary>
        public void ToggleWriteWhilstReadingConstraints(bool areAddingBack)
        {
            if (areAddingBack)
            {
                // Before re-adding, the constraints that were swapped back in are removed again.
                // The flag is cleared so AddConstraint treats the constraint as an ordinary one
                // and does not record new swaps.
                for (int i = 0; i < m_clearedWriteWhilstReadConstraints.Count; i++)
                {
                    RTLogicConstraint c = m_clearedWriteWhilstReadConstraints[i];
                    foreach (RTLogicConstraint oc in c.SwappedOutConstraints)
                    {
                        RemoveConstraint(oc);
                    }
                    c.SwappedOutConstraints.Clear();
                    c.IsWriteWhilstReadingConstraint = false;
                    AddConstraint(c, false);
                }
                m_clearedWriteWhilstReadConstraints.Clear();
            }
            else
            {
                m_clearedWriteWhilstReadConstraints.Clear();
                for (int i = 0; i < m_nonPowGndconstraints.Count; i++)
                {
                    RTLogicConstraint c = m_nonPowGndconstraints[i];
                    if (c.IsWriteWhilstReadingConstraint)
                    {
                        m_clearedWriteWhilstReadConstraints.Add(c);
                        RemoveConstraint(c);
                        // What this constraint displaced is restored right after it is removed,
                        // before the next constraint is handled, so the constraints are restored
                        // in the same order they were added.
                        foreach (RTLogicConstraint oc in c.SwappedOutConstraints)
                        {
                            AddConstraint(oc, false);
                        }
                        i--;
                    }
                }
            }
        }

        public void SetConstraintsAsScanned()
        {
            foreach (RTLogicConstraint c in m_nonPowGndconstraints)
            {
                c.HasBeenScanned = true;
            }
        }

        /// <summary>
        /// As described in DETERMINING CONNTEST RESTRICTIONS STRUCTURE
        /// There are two kinds of restriction constraints which need to be applied prior to looknig at the other constraints
        ///  1. ConstantConstraints
        ///  2. OutputTyoeConstraints on ConstantOutput RTNets
        /// 
        /// </summary>
        public bool DetermineConnTestConstraints()
        {
            // Constant values are applied strictly. Any constraint that leaves no valid rows is
            // undone, and the method returns false, but it keeps going so every node gets its
            // constraints.
            bool allValid = true;
            foreach (RTLogicBlockNode node in m_nodes)
            {
                // Constant Constraints
                if (node.RelevantNet.IsConstantNet)
                {
                    var newConstraint = new RTLogicConstraint(node, node.RelevantNet.ConstantValue, false, true, default(FileLocation));
                    if (AddConstraint(newConstraint, true) == false)
                    {
                        // cannot create a set of constraints
                        allValid = false;
                    }
                }
                // Const Pin Output Type Constraints
                if (node.RelevantNet.Category == NetCategory.Constant)
                {
                    // Nets in the Constant category are also restricted to a bidirectional output
                    // type with a high value.
                    var newConstraint = new RTLogicConstraint(node, DriveValue.High, TTOutputType.BiDirectional, true, default(FileLocation));
                    if (AddConstraint(newConstraint, true) == false)
                    {
                        // cannot create a set of constraints
                        allValid = false;
                    }
                }
            }
            return allValid;
        }

        /// <summary>
        /// Call if TryToSetupLogicBlocksForConnTest fails to see which lines aren't compatible
        /// </summary>
        public string GetConnTestConstraintsErrorText()
        {
            // Unneeded nodes are included, because they can still be the reason a block has no
            // valid state. If no node explains the failure, the empty string is returned.
            int noProblems = 0;
            StringBuilder problemString = new StringBuilder();
            problemString.Append("Valid state would require:\r\n");
            List<RTLogicBlockNode> allNodes = new List<RTLogicBlockNode>(this.m_nodes);
            allNodes.AddRange(this.m_unneededNodes);
            foreach (RTLogicBlockNode n in allNodes)
            {
                RTNetBase net = n.RelevantNet;

                if (net.IsConstantNet)
                {
                    noProblems++;
                    problemString.Append(n.DisplayName);
                    problemString.Append(" set to ");
                    if (net.DontTouch || net.HasExcludedDevice)
                        problemString.Append(net.ConstantValue + " (due to uncategorised or excluded device(s) on net or linked nets)" + "\r\n");
                    else
                        problemString.Append(net.ConstantValue + " (required by Constant Pin or disable value on a Test Device)" + "\r\n");
                }
                if (net.IsPowerGround)
                {
                    noProblems++;
                    problemString.Append(n.DisplayName);
                    problemString.Append(net.Category == NetCategory.Gnd ? " Low (Ground net)" + "\r\n" : " High (Power net)" + "\r\n");
                }

                // We should also consider the asymetrically pulled lines
                if (n.IsNodePulledInputAlwaysAtFloatValue)
                {
                    noProblems++;
                    DriveValue driveValue = n.RelevantNet.Float == FloatValue.FloatHigh
                        ? DriveValue.High
                        : DriveValue.Low;
                    problemString.Append(n.DisplayName);
                    problemString.Append(" pulled ");
                    problemString.Append(driveValue + "\r\n");
                }
            }
            problemString.Append("This state may be contradictory, nonexistent or unreachable due to lack of access to the logic block.\r\n");
            
            // The empty string means no cause was found; the header text is dropped.
            return noProblems == 0 
                    ? "" 
                    : problemString.ToString();
        }

        public bool ContainsPwrGndConstraint(RTLogicBlockNode node)
        {
            return m_powGndConstraints.Any(c => c.Node == node);
        }

        public bool ContainsPwrGndConstraint(RTLogicConstraint c)
        {
            foreach (RTLogicConstraint pc in m_powGndConstraints)
            {
                if (c.Node == pc.Node)
                {
                    // This matches only High/High or Low/Low. Any other drive value never counts
                    // as contained.
                    if ((c.Value == DriveValue.High && pc.Value == DriveValue.High) || 
                        (c.Value == DriveValue.Low && pc.Value == DriveValue.Low))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool ContainsNonPowGndConstraint(RTLogicConstraint c)
        {
            foreach (RTLogicConstraint pc in m_nonPowGndconstraints)
            {
                if (c.Node == pc.Node &&
                    c.ConstraintType == pc.ConstraintType &&
                    c.Value == pc.Value &&
                    c.OutputType == pc.OutputType)
                {
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public string ConstraintsToString()
        {
            RTLogicConstraintOrganiser organiser = new RTLogicConstraintOrganiser(m_powGndConstraints, m_nonPowGndconstraints);
            StringBuilder constraints = new StringBuilder();
            constraints.AppendLine("Node     (Net)               State               (Derived from)");
            foreach (RTLogicBlockNode n in Nodes)
            {
                constraints.Append(organiser.OutputText(n));
            }
            return constraints.ToString();
        }

        #endregion

        /// <summary>
        /// Goes through logic blocks chain via nets by nets using breadth first search
        /// </summary>
        public HashSet<RTLogicBlock> GetLinkedCompleteBlocks()
        {
            // The search follows nets out from this block to every block reachable through shared
            // nets, skipping power, ground and constant nets.
            HashSet<RTLogicBlock> CompleteBlocks = new HashSet<RTLogicBlock>();

            CompleteBlocks.Add(this);

            bool didFindNewLBInChainLoop = true;

            while (didFindNewLBInChainLoop)
            {
                foreach (RTLogicBlock lb in CompleteBlocks)
                {
                    // The flag is reset for each block, so it reflects only the block that
                    // triggered the break.
                    didFindNewLBInChainLoop = false;
                    foreach (RTLogicBlockNode node in lb.Nodes)
                    {
                        RTNetBase net = node.RelevantNet;
                        if (net.IsPowerGround || net.IsConstantNet) // not checking JTAG net, check just in case
                        {
                            continue;
                        }

                        foreach (RTLogicBlock l in node.RelevantNet.LogicBlocks)
                        {   
                            if (l != lb && !(CompleteBlocks.Contains(l)))
                            {
                                didFindNewLBInChainLoop = true;
                                CompleteBlocks.Add(l);
                            }
                        }
                    }
                    // Adding to the HashSet invalidates the foreach enumerator, so the scan
                    // restarts from the beginning after a change. The outer loop ends after a full
                    // pass finds nothing new.
                    if (didFindNewLBInChainLoop) break; // set of CompleteBlocks was changed, restart the foreach loop
                }
            }

            return CompleteBlocks;
        }

        public void ResetCurrentStateInformation()
        {
            m_rtTruthTable.IsDefaultIndexDirty = true;
            m_rtTruthTable.ClearXJEasePreferences();
            ClearTemporaryConstraints();
        }

        public bool HasPreferredState
        {
            get
            {
                return m_rtTruthTable.HasPreference;
            }
        }

        public bool HasClearedReadConstraintOnNode(RTLogicBlockNode n)
        {
            return m_clearedReadConstraints.Any(c => c.Node == n);
        }

        #region SafeBitstream

        /// <summary>
        /// This function sets other LogicBlocks which share the nets which are in the LogicBlock's false constraints
        /// so that the value set in the constraint is being driven onto the section outside of the logic block
        /// e.g. if we set a node low on block A, if after this block A has a valid state, but that implies that another block
        /// B on a connected net needs to set the value high, B is set accordingly and the process repeats
        /// currentTryingOveralConstraints maintains a list of LogicBlocks and their constraints
        /// </summary>
        public void FindCompatibleStateForBlockAndNeighbouringBlocks(List<KeyValuePair<RTLogicBlock,RTLogicConstraint>> currentTryingOverallConstraints)
        {
            FindCompatibleStateForBlockAndNeighbouringBlocks(currentTryingOverallConstraints, true);
        }

        /// <summary>
        /// Each valid row of this block, starting from the default row, is tried in turn. Every
        /// neighbouring block on a driven net is constrained to the same value. The first row that
        /// every neighbour accepts keeps its constraints, which are added to
        /// currentTryingOverallConstraints. If no row works, PinConflictException is thrown, naming
        /// the nets that failed.
        /// </summary>
        public void FindCompatibleStateForBlockAndNeighbouringBlocks(List<KeyValuePair<RTLogicBlock, RTLogicConstraint>> currentTryingOverallConstraints,
            bool isSafeBitstream)
        {
            // The row count is captured once, so the row walk ends after at most that many rows
            // even if neighbours change.
            int validRowCount = ConstrainedNumTTRows;
            int numValidRowsVisitedCount = 0;

            bool isCompatible = false;
            var problemNets = new List<RTNet>();

            if (ConstrainedNumTTRows == 0)
            {
                // Neighbours are checked with the same rule inside the loop, so a block with no
                // rows is reported as itself.
                ThrowNoValidStatesException(isSafeBitstream);
            }

            PickDefaultState();
            while (!isCompatible && (numValidRowsVisitedCount < validRowCount))
            {
                isCompatible = true;
                numValidRowsVisitedCount++;

                // this condition is for the case to get to the first selected row we don't yet need to increment
                // but in subsequent iterations we do
                int curRow = CurrentlySelectedRowIndex;
                if (numValidRowsVisitedCount > 1)
                {
                    // The first pass uses the default row picked above. Later passes step forward
                    // one available row.
                    curRow = WalkNextTTValue(curRow);
                }
                if (ConstrainedNumTTRows == 0)
                {
                    ThrowNoValidStatesException(isSafeBitstream);
                }

                var currentTryingConstraints = new List<KeyValuePair<RTLogicBlock, RTLogicConstraint>>();
                foreach (RTLogicBlockNode n in Nodes)
                {
                    TTPinVal nodeState = CurrentNodeStates[n.NodeIndex];
                    RTNet net = n.RelevantNet;
                    if (nodeState != TTPinVal.TT_X && nodeState != TTPinVal.TT_Z /* no constraint or don't care */)
                    {
                        //No pins that can drive the net, ignore it
                        if (nodeState.IsActiveInput() && net.CurrentDriver == null)
                        {
                            continue;
                        }

                        // Loop over each LogicBlock which appears to drive the net\
                        foreach (RTLogicBlock lb in net.LogicBlocks)
                        {
                            if (this == lb)
                            {
                                continue;
                            }
                            if (lb.ConstrainedNumTTRows == 0) lb.ThrowNoValidStatesException(isSafeBitstream);

                            // pick the default state for the neighbour
                            lb.PickDefaultState();

                            // Loop over each pin making sure the state is the same
                            foreach (RTLogicBlockNode lbNode in lb.Nodes)
                            {
                                // if this logic block is connected to the node we're looking at
                                if (lbNode.RelevantNet == net)
                                {
                                    // ignore the default values which are inputs 
                                    if ((nodeState == TTPinVal.TT_NOT1 || nodeState == TTPinVal.TT_NOT0) &&
                                        lb.CurrentNodeStates[lbNode.NodeIndex] == TTPinVal.TT_Z)
                                    {
                                        continue;
                                    }

                                    RTLogicConstraint constraint = null;
                                    if (nodeState == TTPinVal.TT_1 || nodeState == TTPinVal.TT_NOT0)
                                    {
                                        // set up a high constraint
                                        constraint = new RTLogicConstraint(lbNode, DriveValue.High);
                                    }
                                    else if (nodeState == TTPinVal.TT_0 || nodeState == TTPinVal.TT_NOT1)
                                    {
                                        // set up a low constraint
                                        constraint = new RTLogicConstraint(lbNode, DriveValue.Low);
                                    }
                                    if (constraint != null)
                                    {
                                        if (isSafeBitstream)
                                        {
                                            constraint.IsSafeBitStreamTempConstraint = true;
                                        }
                                        // Strict mode applies only to the safe bitstream.
                                        // Elsewhere, AddConstraint is non-strict and may displace
                                        // older constraints on the neighbour.
                                        if (!lb.AddConstraint(constraint, isSafeBitstream))
                                        {
                                            // A refusal because an identical constraint already
                                            // exists counts as agreement, not as a conflict.
                                            if (lb.ContainsNonPowGndConstraint(constraint))
                                            {
                                                continue;
                                            }

                                            problemNets.Add(lbNode.RelevantNet);
                                            isCompatible = false;
                                            break;
                                        }

                                        // A net that failed on an earlier row but now succeeds is
                                        // taken off the problem list, so the message only names
                                        // nets that are still in conflict.
                                        if (problemNets.Contains(lbNode.RelevantNet))
                                        {
                                            problemNets.Remove(lbNode.RelevantNet);
                                        }
                                        currentTryingConstraints.Add(new KeyValuePair<RTLogicBlock, RTLogicConstraint>(lb, constraint));
                                    }
                                }
                            }
                            // AddConstraint changes the available rows, so the neighbour's default
                            // row is picked again.
                            lb.PickDefaultState();
                            if (!isCompatible)
                            {
                                // Remove all constraints in this batch because they conflict
                                foreach (KeyValuePair<RTLogicBlock, RTLogicConstraint> pair in currentTryingConstraints)
                                {
                                    pair.Key.RemoveConstraint(pair.Value);
                                }
                                currentTryingConstraints.Clear();
                                break;
                            }
                        }
                    }
                }
                if (isCompatible)
                {
                    currentTryingOverallConstraints.AddRange(currentTryingConstraints);
                    currentTryingConstraints.Clear();
                }
            }

            if (!isCompatible)
            {
                string constraintConflictMessage = GenerateBlockConflictWithNeighboursMessage(problemNets);
                throw new PinConflictException(constraintConflictMessage);
            }
        }

        /// <summary>
        /// rtNet must belong to a node of this block. Nodes that cannot be controlled or observed,
        /// or that have no driver other than rtComponent, are collected as silent. The net counts
        /// as readable if there are none. It does not count as readable if no output node is
        /// outside that set, or if a silent node is an enable or direction pin, or a pure input on
        /// another net.
        /// </summary>
        public bool CanReadInputNetWithoutDevice(RTNet rtNet, RTComponent rtComponent)
        {
            List<RTLogicBlockNode> nodesWithSilentDriverOrOutputPreventers = new List<RTLogicBlockNode>();
            RTLogicBlockNode inputNode = GetRTNode(rtNet);
            if (!inputNode.IsInputCapable)
            {
                return false;
            }

            foreach (RTLogicBlockNode node in Nodes)
            {
                if (node != inputNode)
                {
                    if (!node.RelevantNet.IsExternallyAccessible
                        && (node.RelevantNet.UncontrollableInDynamicChain == true 
                            ||(!node.RelevantNet.IsWriteableDirectly && !node.RelevantNet.IsReadable)
                            || (node.IsInputCapable && !node.IsOutputCapable && !node.RelevantNet.IsWriteableDirectly) 
                            || (node.IsOutputCapable && !node.IsInputCapable && !node.RelevantNet.IsReadable)))
                    {
                        nodesWithSilentDriverOrOutputPreventers.Add(node);
                    }
                    else
                    {
                        // For input-capable nodes this looks at the net's drivers; for other nodes
                        // it looks at the net's inputs. Pins on rtComponent are ignored.
                        IEnumerable<RTNetDriver> connectedDrivers = node.IsInputCapable
                                                                        ? node.RelevantNet.NetDrivers
                                                                        : node.RelevantNet.NetInputs;
                        bool isDriven = false;
                        foreach (RTNetDriver driver in connectedDrivers)
                        {
                            if (driver.IsPin && driver.Pin.Component != rtComponent)
                            {
                                isDriven = true;
                                break;
                            }
                        }

                        if (isDriven == false)
                        {
                            // The current node has no driver, so a driver for this node is not required
                            nodesWithSilentDriverOrOutputPreventers.Add(node);
                        }
                    }
                }
            }
            // We can still make the current net an input if there are no logic controlled drivers next to it
            // Therefore return true as long as there are no preventers
            if (nodesWithSilentDriverOrOutputPreventers.Count == 0)
            {
                return true;
            }

            // See if there are any cells which can control the values of the others in a way that means the silent ones never affect the logic block
            // In this case the net would still be readable, because the output ones could swap enable.
            IEnumerable<RTLogicBlockNode> outputCapableNodes = Nodes.Where(n => n.IsOutputCapable);
            int numDefinitelyNotSilentOutputPinsCount = 0;
            foreach (RTLogicBlockNode n in outputCapableNodes)
            {
                if (!nodesWithSilentDriverOrOutputPreventers.Contains(n))
                {
                    ++numDefinitelyNotSilentOutputPinsCount;
                }
            }

            // if none of the output pins are definitely independently controllable by themself then we cannot guarantee readsthe node 
            if (numDefinitelyNotSilentOutputPinsCount == 0)
            {
                return false;
            }

            foreach (RTLogicBlockNode n in nodesWithSilentDriverOrOutputPreventers)
            {
                // Disable pins preventing drivers being usable - these drivers could not be used on any state this block is currently valid on, so the output pin above could not be switched around to them and have the rest of the block in a valid state.
                if (n.IsDirectionPin || n.IsEnablePin)
                {
                    return false;
                }
                // For the current input node where we are testing whether there is a way of having it being written while the others are silent
                // we need to check if one of the silent input capable do in fact have silent drivers while still being able to select the other nets in a valid state
                // the logic to do so if very complicated, in the majority of cases can't check whether we can't handle it, so we must return false
                if (n.IsInputCapable && !n.IsOutputCapable && n.RelevantNet != rtNet)
                {
                    return false;
                }
            }

            // If the code should have found that the only state of the logic for this net as a driver is it not writing,
            // then we should have already exited the code with `return false` for the block being immediately untestable.

            return true; // If we don't know why to say false we return true and assume it's fine
        }


        /// <summary>
        /// The constraint text is passed to AppendFormat as a format string, so braces in it would
        /// be read as placeholders.
        /// </summary>
        private void ThrowNoValidStatesException(bool isSafeBitstream)
        {
            System.Text.StringBuilder constraintConflictMessage = new System.Text.StringBuilder();
            if (isSafeBitstream)
            {
                constraintConflictMessage.AppendFormat("Error setting up safe bitstream because constant pins give no valid states for attached block of logic\r\n");
            }
            else
            {
                constraintConflictMessage.AppendFormat("Error setting up scan data - constraints on logic block leave it no valid states\r\n");
            }
            constraintConflictMessage.AppendFormat("The following constraints have been set:\r\n");
            constraintConflictMessage.AppendFormat(this.ConstraintsToString());
            throw new PinConflictException(constraintConflictMessage.ToString());
        }

        #endregion

        public bool ValueAvailable(RTLogicBlockNode outputnode, TTPinVal value)
        {
            int nodeIndex = outputnode.NodeIndex;
            return m_rtTruthTable.ValueAvailable(nodeIndex, value);
        }

        public bool ValuePossible(RTLogicBlockNode node, TTPinVal val)
        {
            return (m_rtTruthTable.ValuePossible(node.NodeIndex, val));
        }

        /// <summary>
        /// Each probe selects a row through SetNthValidTTValue, so afterwards CurrentNodeStates and
        /// CurrentlySelectedRowIndex are left on the last row looked at. This returns true only
        /// when every valid row has the same TT_0 or TT_1 on the node. For example, 0, 0, 0 gives
        /// true, while 0, 1 or any X or Z gives false.
        /// </summary>
        public bool SingleReadableValAvailable(RTLogicBlockNode nodeToRead)
        {
            if (ConstrainedNumTTRows > 1)
            {
                bool validRes = true;
                bool validVal = true;
                bool valIsHigh = false;
                for (int i = 0; i < ConstrainedNumTTRows; i++)
                {
                    SetNthValidTTValue(i);
                    TTPinVal val = CurrentNodeStates[nodeToRead.NodeIndex];
                    if (val != TTPinVal.TT_0 && val != TTPinVal.TT_1)
                    {
                        validRes = false;
                        break;
                    }
                    if (validVal)
                    {
                        valIsHigh = (val == TTPinVal.TT_1);
                        validVal = false;
                    }
                    else
                    {
                        bool newValIsHigh = (val == TTPinVal.TT_1);
                        if (newValIsHigh != valIsHigh)
                        {
                            validRes = false;
                            break;
                        }
                    }
                }

                return validRes;
            }
            else if (ConstrainedNumTTRows == 1 && CurrentNodeStates[nodeToRead.NodeIndex].IsActiveInput())
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// This has the same side effect on the current row as SingleReadableValAvailable. It also
        /// accepts NOT0 and NOT1 values, as long as every valid row agrees.
        /// </summary>
        public bool SingleValAvailable(RTLogicBlockNode node)
        {
            if (ConstrainedNumTTRows > 1)
            {
                TTPinVal val = TTPinVal.TT_X;
                bool valUndecided = true;
                for (int i = 0; i < ConstrainedNumTTRows; i++)
                {
                    SetNthValidTTValue(i);
                    TTPinVal newVal = CurrentNodeStates[node.NodeIndex];
                    if (newVal == TTPinVal.TT_X || newVal == TTPinVal.TT_Z)
                    {
                        return false;
                    }
                    if (valUndecided)
                    {
                        val = newVal;
                        valUndecided = false;
                    }
                    else if (val != newVal)
                    {
                        return false;
                    }
                }
                return true;
            }
            else if (ConstrainedNumTTRows == 1)
            {
                // A single valid row always counts as one value, even if that value is X or Z.
                return true;
            }
            else
            {
                return false;
            }
        }

        public DriveValue GetNodeConstrainedValue(RTLogicBlockNode node, CTMode mode, int curTestNo)
        {
            // NEW FOR CHAINED LOGIC BLOCK SETUP
            // nodes may be driven by a constraint on a neighbouring block in our set, such constraints
            // do not match the usual format of enforcing a particular value but instead cause the net
            // to be driven in this mode and this test

            // Look for constraints which force a state on the current net
            foreach (RTLogicConstraint c in m_nonPowGndconstraints)
            {
                // The first drive-value constraint on this node wins.
                if (c.Node == node && c.ConstraintType == RTLogicConstraintType.DriveValue)
                {
                    return c.Value; // If there is a constraint on this node to drive a value then this is the state it uses
                }
            }

            // No constraint on the node, check all other logic blocks on the same net for a constraint on the net.
            foreach (RTLogicBlock lb in node.RelevantNet.LogicBlocks)
            {
                if (lb != this)
                {
                    // Temporarily scan prior to run to find what constrants were beumg driven
                    foreach (RTLogicBlockNode lbn in lb.Nodes)
                    {
                        if (lbn.RelevantNet == node.RelevantNet)
                        {
                            // Drive data for the test number is looked up for the given mode. The
                            // net must have a connection-test entry for that mode.
                            if (lbn.RelevantNet.ConnTest[mode].Driven[curTestNo] == CTNetDrive.DRIVE_0)
                            {
                                return DriveValue.Low;
                            }
                            else if (lbn.RelevantNet.ConnTest[mode].Driven[curTestNo] == CTNetDrive.DRIVE_1)
                            {
                                return DriveValue.High;
                            }
                            else
                            {
                                foreach (RTLogicConstraint lbc in lb.m_nonPowGndconstraints)
                                {
                                    if (lbc.Node.RelevantNet == node.RelevantNet && lbc.ConstraintType == RTLogicConstraintType.DriveValue)
                                    {
                                        return lbc.Value; // if there is a constraint for this node (which was on a different block), this is the state it will take
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return DriveValue.Undefined; // No applicable constraints found => net is not driven in this test  
        }

        #region getValuesForHasWritableFunctions

        /// <summary>
        /// The block's current row is walked until the target is an active output, and not Z, when
        /// needed. It then looks for an available row where the target has the inverse value and
        /// the other node keeps its value. Such a row shows the other node's value does not pin
        /// down the target. The walks leave the block on a different current row.
        /// </summary>
        public bool GetValueWhichDoesNotConstrainTarget(RTLogicBlockNode target, RTLogicBlockNode nodeToFindVal, bool targetMustOutput, out TTPinVal valDecided)
        {
            valDecided = TTPinVal.TT_0; //compiler was complaining about unassigned

            // The number of valid rows bounds the total steps, counting both walks, so the search
            // cannot cycle forever.
            int curTTRowInd = this.ConstrainedNumTTRows; // helps avoid infinite loop

            for (int i = 0; i < curTTRowInd; i++)
            {
                TTPinVal targetCurVal = this.CurrentNodeStates[target.NodeIndex];
                if (targetMustOutput || targetCurVal == TTPinVal.TT_Z)
                {
                    while (!targetCurVal.IsActiveOutput() || (!targetMustOutput && targetCurVal == TTPinVal.TT_Z))
                    {
                        WalkNextTTValue(CurrentlySelectedRowIndex);
                        targetCurVal = this.CurrentNodeStates[target.NodeIndex];
                        // whilst priority is given to targetNodeIndex, we need to evaluate the value on the input node in the latest current TT row
                        i++;
                        if (i >= curTTRowInd)
                        {
                            return false;
                        }
                    }
                }
                TTPinVal inputCurVal = this.CurrentNodeStates[nodeToFindVal.NodeIndex];

                TTPinVal targetVal;
                switch (targetCurVal)
                {
                    // The table maps each value to its inverse: NOT0 to NOT1, 1 to 0, and the
                    // reverse. If the target is X, it is unconstrained, so the current input value
                    // is accepted at once.
                    case TTPinVal.TT_NOT0:
                        targetVal = TTPinVal.TT_NOT1;
                        break;
                    case TTPinVal.TT_NOT1:
                        targetVal = TTPinVal.TT_NOT0;
                        break;
                    case TTPinVal.TT_1:
                        targetVal = TTPinVal.TT_0;
                        break;
                    case TTPinVal.TT_0:
                        targetVal = TTPinVal.TT_1;
                        break;
                    case TTPinVal.TT_X:
                        valDecided = inputCurVal;
                        return true;
                    default:
                        throw new InvalidOperationException("Unexpected truthtable value encountered in block");
                }

                for (int ttRowInd = 0; ttRowInd < m_rtTruthTable.NumRows; ttRowInd++)
                {
                    if (m_rtTruthTable.RowAvailable(ttRowInd))
                    {
                        TTPinVal[] ttRow = m_rtTruthTable.GetCachedRow(ttRowInd);

                        if (ttRow[target.NodeIndex] == targetVal &&
                            ttRow[nodeToFindVal.NodeIndex] == inputCurVal)
                        {
                            valDecided = inputCurVal;
                            return true;
                        }
                    }
                }
                WalkNextTTValue(this.CurrentlySelectedRowIndex);
            }
            return false;
        }

        #endregion

        #region getValuesForCTWriteWhilstReading
        /// <summary>
        /// This returns false when the target already has one fixed readable value. Otherwise it
        /// adds reading constraints on writable inputs, and returns true if any were added. A round
        /// that removes no rows ends the loop. The loop also stops once two or fewer valid rows
        /// remain.
        /// </summary>
        public bool ConstrainBlockToReadInputValue(RTLogicBlockNode target)
        {
            if(SingleReadableValAvailable(target))
            {
                return false; // we do not have to enforce a different configuration of the pins driving the ones we're going to be reading
            }
            else
            {
                bool readingConstraintIsAdded = false;
                while(this.ConstrainedNumTTRows > 2)
                {
                    // Once there are no more constraints to be made it is time to exit the loop and carry on
                    int curNumStateConstraings = this.ConstrainedNumTTRows;

                    // Over all output capable nodes of the logic block
                    foreach(RTLogicBlockNode outputNode in this.Nodes.Where(n => n.IsOutputCapable))
                    {
                        // if we can't read from the output pin then this is no use to us
                        if(!outputNode.RelevantNet.IsReadable)
                        {
                            continue;
                        }
                        // Over all input capable nodes of the logic block
                        foreach (RTLogicBlockNode inputNode in Nodes.Where(n2 => n2.IsInputCapable))
                        {
                            // not usabled if we can't write to it in the first place, which we assume is the target pin
                            if(!inputNode.RelevantNet.IsWriteableDirectly || inputNode == target)
                            {
                                continue;
                            }

                            TruthTableValue desiredWriteValue = new TruthTableValue(TTPinVal.TT_X);
                            // desiredWriteValue is filled in by the truth table. Any value other
                            // than TT_1 maps to Low.
                            if(m_rtTruthTable.FindNonRestrictingInputValue(inputNode.NodeIndex, outputNode.NodeIndex, desiredWriteValue))
                            {
                                DriveValue value = desiredWriteValue.Value == TTPinVal.TT_1
                                                    ? DriveValue.High
                                                    : DriveValue.Low;
                                // if we find one, add a reading constraint which has a value on it
                                RTLogicConstraint readingConstraint = new RTLogicConstraint(inputNode, value);
                                readingConstraint.IsReadingConstraint = true;
                                AddConstraint(readingConstraint, false);
                                readingConstraintIsAdded = true;
                            }
                        }
                    }

                    if(this.ConstrainedNumTTRows == curNumStateConstraings)
                    {
                        // We cannot add any more constraints, we need to break the loop and return the state we have
                        break;
                    }
                }

                return readingConstraintIsAdded; 
            }
        }

        /// <summary>
        /// A part of the methods which determine WriteWhilstReading this method returns true if the
        /// input node in question is 'Don't Care' in all valid rows for the block.
        /// </summary>
        public bool InputDontCare(RTLogicBlockNode inputNode)
        {
            // A current value of X counts as don't care, even if a specific value is required
            // elsewhere. Otherwise the node counts as don't care when both 0 and 1 are still
            // available.
            if (CurrentNodeStates[inputNode.NodeIndex] == TTPinVal.TT_X)
            {
                return true;
            }

            int nodeIndex = inputNode.NodeIndex;
            return m_rtTruthTable.ValueAvailable(nodeIndex, TTPinVal.TT_1) &&
                   m_rtTruthTable.ValueAvailable(nodeIndex, TTPinVal.TT_0);
        }

        #endregion

        #region Code moved from runtime

        internal string GenerateBlockConflictWithNeighboursMessage(List<RTNet> problemNets)
        {
            StringBuilder problemNetsStr = new StringBuilder();
            StringBuilder more = new StringBuilder();

            foreach (RTNet n in problemNets)
            {
                if (problemNetsStr.Length > 0)
                {
                    problemNetsStr.Append(", ");
                }
                problemNetsStr.Append(n.DisplayName);
            }

            foreach (RTNet n in problemNets)
            {
                foreach (RTLogicBlock lb in n.LogicBlocks)
                {
                    bool maybeProblem = false;
                    string type = null;
                    StringBuilder str = new StringBuilder();
                    str.AppendFormat("\r\nLogic Block: ");
                    str.Append(lb.NodesListString);
                    str.Append("\r\nCurrent requirements on block are:\r\n");
                    str.Append(lb.ConstraintsToString());
                    RTLogicBlockNode res = lb.GetRTNode(n);
                    if (res != null)
                    {
                        bool valueFound1 = false;
                        bool valueFound2 = false;
                        RTTruthTable tt = lb.m_rtTruthTable;
                        for (int i = 0; i < tt.NumRows; i++)
                        {
                            if (tt.RowAvailable(i))
                            {
                                TTPinVal val = tt.GetCachedRow(i)[res.NodeIndex];
                                // X counts toward both levels, so a node that is X in every row
                                // reads "can be set either High or Low".
                                if (val == TTPinVal.TT_1 || val == TTPinVal.TT_NOT0 || val == TTPinVal.TT_X)
                                {
                                    valueFound1 = true;
                                }
                                if (val == TTPinVal.TT_0 || val == TTPinVal.TT_NOT1 || val == TTPinVal.TT_X)
                                {
                                    valueFound2 = true;
                                }
                            }
                        }
                        if (valueFound2) // found value
                        {
                            if (valueFound1) // found also high => can be high or low
                            {
                                type = "can be set either High or Low";
                            }
                            else // on found high => must be low
                            {
                                type = "must be set Low";
                                maybeProblem = true;
                            }
                        }
                        else if (valueFound1) // must be high
                        {
                            type = "must be set High";
                            maybeProblem = true;
                        }

                        if (res.IsInternalNode && res.RelevantNet == n)
                        {
                            str.AppendFormat("--Net {0} {1} to fit this block's current requirements.--\r\n", n.DisplayName, type);
                        }
                        else
                        {
                            str.AppendFormat("--- Net {0} (pin {1}) {2} to fit this block's current requirements. ---\r\n", n.DisplayName, res.DisplayName, type);
                        }
                    }
                    // Blocks that force a single level are placed before the others, so the most
                    // likely cause is shown first.
                    if (maybeProblem)
                    {
                        more.Insert(0, str.ToString());
                    }
                    else
                    {
                        more.Append(str.ToString());
                    }
                }
            }

            return string.Format("Unable to setup Logic Devices for safe bitstream.\r\n Problems on net(s): {0}\r\n Requirements for Logic Blocks are as follows:\r\n {1}",
                                 problemNetsStr,
                                 more);
        }

        /// <summary>
        /// determine preferences that will help choosing the most acceptable configuration of the pins of a block
        /// </summary>
        internal void DeterminePreferences()
        {
            m_rtTruthTable.SetPreferences(GetTruthTablePreferences());
        }

        internal void ResetTruthTableCaches()
        {
            m_rtTruthTable.SetupCachedData();
        }

        #endregion

        #region Non-Public Methods

        /// <summary>
        /// Update the circuit structure so all nets know they become Logic nets, in case they weren't already
        /// </summary>
        void UpdateCircuit()
        {
            foreach (RTLogicBlockNode n in m_nodes)
            {
                RTNet net = n.RelevantNet;
                if (!net.IsJtagNet && !net.IsExternallyAccessible)
                {
                    net.IsLogicNet = true;
                }
                // This is checked first so repeated calls do not register the block twice on a
                // net.
                if (!net.LogicBlocks.Contains(this))
                {
                    net.AddLogicBlock(this);
                }
            }
        }

        public bool CanTwoNodesBothOutputSimultaneously(RTLogicBlockNode n1, RTLogicBlockNode n2)
        {
            return m_rtTruthTable.CanNodesSimultaneouslyBeOutput(n1.NodeIndex, n2.NodeIndex);
        }

        public bool IsAsymOutputNode(RTLogicBlockNode n)
        {
            return m_rtTruthTable.IsAsymOutputNode(n.NodeIndex);
        }

        public bool SharesEnable(RTLogicBlock otherBlock)
        {
            foreach (RTLogicBlockNode ourEn in EnableControlNodes)
            {
                // theirEn is null when the other block has no node on that net, and the Contains
                // check then fails.
                RTLogicBlockNode theirEn = otherBlock.GetRTNode(ourEn.RelevantNet);
                if (otherBlock.EnableControlNodes.Contains(theirEn))
                {
                    return true;
                }
            }
            return false;
        }

        public List<List<TTPinVal>> AllConstrainedRows()
        {
            List<List<TTPinVal>> rowList = new List<List<TTPinVal>>(m_rtTruthTable.ConstrainedNumRows);
            for (int i = 0; i < m_rtTruthTable.NumRows; i++)
            {
                if (m_rtTruthTable.RowAvailable(i))
                {
                    rowList.Add((m_rtTruthTable.GetCachedRow(i)).ToList());
                }
            }
            return rowList;
        }

        /// <summary>
        /// Only one saved state is held at a time. A second store before a revert throws, so the
        /// calls must be paired.
        /// </summary>
        public void StoreLogicState()
        {
            if (StoredState != null)
            {
                throw new CircuitException("Logic block stored state was not cleared");
            }

            // The lists are copied so later changes do not alter the saved state. The constraint
            // objects themselves are shared with the live lists.
            List<RTLogicConstraint> storedConstraints = new List<RTLogicConstraint>(m_nonPowGndconstraints);
            List<RTLogicConstraint> storedClearedReadConstraints = new List<RTLogicConstraint>(m_clearedReadConstraints);
            List<RTLogicConstraint> storedClearedWRWConstraints = new List<RTLogicConstraint>(m_clearedWriteWhilstReadConstraints);
            TTPinVal[] currentPinValues = new TTPinVal[m_nodes.Count];
            for (int i = 0; i < m_nodes.Count; i++)
            {
                currentPinValues[i] = CurrentNodeStates[i];
            }
            LogicDynamicCore.RTTruthTableDynamicState storedTruthTableState = m_rtTruthTable.ExportState();

            StoredState = new LogicDynamicCore(storedTruthTableState, storedConstraints, storedClearedReadConstraints, storedClearedWRWConstraints,
                                               currentPinValues, CurrentlySelectedRowIndex);
        }

        public void RevertToStoredLogicState()
        {
            if (StoredState == null)
            {
                throw new CircuitException("No logic block state to restore");
            }

            // Constraints are removed from the end. Each removal then hits the last-in-list path
            // of RemoveConstraint and puts its rows straight back.
            while (m_nonPowGndconstraints.Count > 0)
            {
                RemoveConstraint(m_nonPowGndconstraints[m_nonPowGndconstraints.Count - 1]);
            }
            foreach (RTLogicConstraint c in StoredState.Constraints)
            {
                // Constraints are restored in their saved order, because RemoveConstraint relies
                // on list order to pass row ownership on.
                RestoreConstraint(c);
            }

            m_clearedReadConstraints.Clear();
            m_clearedReadConstraints.AddRange(StoredState.ClearedReadConstraints);

            m_clearedWriteWhilstReadConstraints.Clear();
            foreach (RTLogicConstraint c in StoredState.ClearedWriteWhilstReadConstraints.Keys)
            {
                m_clearedWriteWhilstReadConstraints.Add(c);
                c.SwappedOutConstraints.Clear();
                c.SwappedOutConstraints.AddRange(StoredState.ClearedWriteWhilstReadConstraints[c]);
            }
            for (int i = 0; i < m_nodes.Count; i++)
            {
                CurrentNodeStates[i] = StoredState.CurrentNodeStates[i];
            }
            CurrentlySelectedRowIndex = StoredState.CurrentRowNo;
            // The truth table state is restored last, overriding the rows extracted while the
            // constraints were re-added.
            m_rtTruthTable.RestoreState(StoredState.StoredTruthTableData);
            StoredState = null;
        }

        public bool IsPinPartOfBlock(IActivePin activePin)
        {
            RTPin pin = activePin as RTPin;
            if (pin == null)// we support the pin class only
            {
                return false;
            }
            if (pin.Component.Type != ComponentType.LOGIC) // has to be a logic device
            {
                return false;
            }

            RTLogicBlockNode node = GetRTNode(pin.Net);
            // A null node means the pin's net is not in this block.
            if (node == null) // each net is included only once in the block so node should be unique
            {
                return false;
            }
            if (node.IsInternalNode) // this net is internal so the block must be connected to it
            {
                return true;
            }

            // An external node may be shared by several pins, so the check is whether this exact
            // pin built it.
            return node.IsNodeConstructedFromPin(pin);
        }
        #endregion


        #region MARKED ROWS METHODS
        public void MarkAllAvailableRowsAsUsed()
        {
            for (int i = 0; i < m_rtTruthTable.NumRows; i++)
            {
                if (m_rtTruthTable.RowAvailable(i))
                {
                    m_usedRows[i] = true;
                }
            }
        }

        public void MarkRowAsUsed(int i)
        {
            // m_usedRows is null until ResetUsedRows has run; every marked-rows method depends on
            // that call.
            m_usedRows[i] = true;
        }

        public int UnusedAvailableRowCount()
        {
            int count = 0;
            for (int i = 0; i < m_rtTruthTable.NumRows; i++)
            {
                if (m_usedRows[i] == false && m_rtTruthTable.RowAvailable(i))
                {
                    count++;
                }
            }
            return count;
        }

        public void ResetUsedRows()
        {
            // This allocates one entry per table row, all unused. It must be called again if
            // NumRows changes.
            m_usedRows = new bool[m_rtTruthTable.NumRows];
        }
        #endregion

        private IEnumerable<RTLogicConstraint> GetTruthTablePreferences()
        {
            foreach (RTLogicBlockNode node in m_nodes)
            {
                // Constant nets yield constraints used only as preferences for choosing rows; they
                // do not restrict the rows.
                if (node.RelevantNet.IsConstantNet)
                {
                    yield return new RTLogicConstraint(node, node.RelevantNet.ConstantValue, false, true, default(FileLocation));
                }
            }
        }
    }
}
