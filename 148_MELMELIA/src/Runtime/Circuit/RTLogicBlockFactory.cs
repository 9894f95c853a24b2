using CommonCS;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.Runtime.Circuit
{
    /// <summary>
    /// A factory class to build an RT Logic Block
    /// </summary>
    internal class RTLogicBlockFactory
    {
        #region private fields

        /// <summary>
        /// This provides access to the RT* objects via their corresponding NC* object
        /// </summary>
        private readonly NCtoRTNodeLookup m_NCtoRTNodeLookup = new NCtoRTNodeLookup();

        /// <summary>
        /// The text for the complete block, as it was written in the board file
        /// </summary>
        private readonly string m_completeBlockString;

        /// <summary>
        /// A list of the special constraints created when the logic block was created
        /// These include setting Pwr/Gnd pins etc.
        /// </summary>
        private readonly List<RTLogicConstraint> m_powGndConstraints = new List<RTLogicConstraint>();

        /// <summary>
        /// A list of all the nodes created while this logic block was constructed
        /// This means from all pins and unique links between logic blocks
        /// </summary>
        private readonly List<RTLogicBlockNode> m_nodes = new List<RTLogicBlockNode>();

        /// <summary>
        /// A list of all the nodes that have been discovered to be unnecessary
        /// These are Pwr/Gnd nodes that cannot be outputs, and pulled input nodes that are always at their pull value
        /// </summary>
        private readonly List<RTLogicBlockNode> m_unneededNodes = new List<RTLogicBlockNode>();

        /// <summary>
        /// the circuit that this logic block resides in
        /// </summary>
        private readonly RTCircuit m_circuit;

        /// <summary>
        /// The network class description of the entire logic block
        /// </summary>
        private readonly NCLogicBlock m_ncLogicBlock;
        #endregion

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="ncLogicBlock">The network class description of the entire logic block</param>
        /// <param name="circuit">the circuit that this logic block resides in</param>
        public RTLogicBlockFactory(NCLogicBlock ncLogicBlock, RTCircuit circuit)
        {
            m_completeBlockString = ncLogicBlock.CompleteBlockString;
            m_circuit = circuit;
            m_ncLogicBlock = ncLogicBlock;
        }

        /// <summary>
        /// This constructs the RT Logic Block
        /// </summary>
        /// <returns>the runtime version of the logic block</returns>
        public RTLogicBlock BuildRTLogicBlock()
        {
            // The steps run in a fixed order. Pull values must be written into the table before
            // the power/ground constraints are extracted, and constraints must exist before
            // RemoveUnneededPins, because RemoveNodes drops the rows attached to those
            // constraints. SetupNodes runs last so that enable and direction links are built
            // against the final node indices.
            RTTruthTableFactory factory = new RTTruthTableFactory(m_ncLogicBlock);
            PopulateNodes(factory);
            UpdateTruthTableAccordingToFloats(factory);
            DeterminePwrGndConstraintsAtConstructionTime(factory);
            RemoveUnneededPins(factory);
            SetupNodes(factory);
            RTLogicBlock rtLogicBlock = new RTLogicBlock(m_ncLogicBlock, m_circuit, m_nodes, m_unneededNodes, m_powGndConstraints, factory);
            return rtLogicBlock;
        }

        /// <summary>
        /// This populates the nodes
        /// </summary>
        private void PopulateNodes(RTTruthTableFactory factory)
        {
            // Node index i matches column i of the truth table and position i in m_nodes.
            // UpdateTruthTableAccordingToFloats asserts this one-to-one order.
            int index = 0;
            foreach (ILogicBlockNode node in m_ncLogicBlock.Nodes)
            {
                RTLogicBlockNode newNode = null;
                if (node is NCPin)
                {
                    NCPin ncPin = (NCPin)node;
                    // Components are shared across logic blocks. A component is converted and
                    // registered only the first time one of its pins is seen, so later blocks
                    // reuse the same RTComponent.
                    RTComponent component = m_circuit.GetLogicComponent(ncPin.Component.DisplayName);
                    if (component == null)
                    {
                        component = m_circuit.NCComponentToRTComponent(ncPin.Component);
                        m_circuit.AddLogicComponent(component);
                    }

                    RTPin rtPin = component.Pins[ncPin.PinNum] as RTPin;
                    newNode = new RTLogicBlockNode(rtPin, ncPin, index);
                }
                else if (node is NCNetBase)
                {
                    NCNetBase ncNet = (NCNetBase)node;
                    RTNetBase rtNet = m_circuit.NCNetToRTNet(ncNet);

                    newNode = new RTLogicBlockNode(rtNet, index);
                }
                // A node that is neither a pin nor a net leaves newNode null. The Add call still
                // stores it, and the IsInputCapable assignment below then throws a
                // NullReferenceException.
                m_NCtoRTNodeLookup.Add(node, newNode);
                m_nodes.Add(newNode);

                newNode.IsInputCapable = factory.Table.PinIsInput(newNode.NodeIndex);
                newNode.IsOutputCapable = factory.Table.PinIsOutput(newNode.NodeIndex);

                index++;
            }
        }

        /// <summary>
        /// Setup the extra control lookup tables, such as enable/disable pins, and pins that are controlled by them
        /// </summary>
        private void SetupNodes(RTTruthTableFactory ttFactory)
        {
            // setup extra stuff
            foreach (var node in m_nodes)
            {
                // Clearing first means that a second call rebuilds the control lists instead of
                // appending duplicates. Input and output capability is re-read because removed
                // pins have shifted node indices.
                node.ClearEnableDirControlledNodes();
                ReEvaluateIOCapabilities(node, ttFactory);
            }

            foreach (var pair in m_ncLogicBlock.EnableControlNodes)
            {
                var enableNode = m_NCtoRTNodeLookup[pair.Key];
                if (enableNode == null)
                {
                    throw new RTCircuitSetupException(string.Format("Enable node lookup failed at block creation time for node {0}", pair.Key.DisplayName));
                }

                enableNode.DisableValue = m_ncLogicBlock.DetermineDisableValue(pair.Key);
                enableNode.EnableValue = m_ncLogicBlock.DetermineEnableValue(pair.Key);
                // Controlled nodes with no runtime node, such as pins already removed from the
                // lookup, are skipped silently. Only a missing control node itself is an error.
                enableNode.AddEnableControlledNodes(pair.Value.Select(n => m_NCtoRTNodeLookup[n]).Where(n => n != null));
            }

            foreach (var pair in m_ncLogicBlock.DirectionControlNodes)
            {
                var dirNode = m_NCtoRTNodeLookup[pair.Key];
                if (dirNode == null)
                {
                    throw new RTCircuitSetupException(string.Format("Direction node lookup failed at block creation time for node {0}", pair.Key.DisplayName));
                }
                dirNode.AddDirectionControlledNodes(pair.Value.Select(n => m_NCtoRTNodeLookup[n]).Where(n => n != null));
            }

        }

        private void ReEvaluateIOCapabilities(RTLogicBlockNode node, RTTruthTableFactory ttFactory)
        {
            node.IsInputCapable = ttFactory.Table.PinIsInput(node.NodeIndex);
            node.IsOutputCapable = ttFactory.Table.PinIsOutput(node.NodeIndex);
        }

        /// <summary>
        /// This removes rows for floating nets as appropriate
        /// and marks undriven or matching elements with the pull value
        /// </summary>
        private void UpdateTruthTableAccordingToFloats(RTTruthTableFactory factory)
        {
            // Columns and nodes are paired by position, so the two lists must have the same length
            // and the same order.
            Trace.Assert(m_ncLogicBlock.Nodes.Count == m_nodes.Count);

            for (int i = 0; i < m_ncLogicBlock.Nodes.Count; i++)
            {
                ILogicBlockNode ncNode = m_ncLogicBlock.Nodes[i];
                RTLogicBlockNode rtNode = m_nodes[i];

                if (ncNode is NCPin)
                {
                    NCNetBase relevantNet = ncNode.LogicBlockRelevantNet;

                    // Only pulled nets are rewritten. Nets reachable by JTAG or marked DontTouch
                    // keep their truth table untouched, because something else may drive them.
                    if (relevantNet.FloatValue != FloatValue.None && !relevantNet.SuperNet.IsJtagAccessible && !relevantNet.DontTouch)
                    {
                        List<int> rowsToRemove = new List<int>();
                        TruthTableBuilder table = factory.Table;
                        for (int j = 0; j < table.NumRows; j++)
                        {
                            int index = rtNode.NodeIndex;

                            // The Undriven check reads column i, but writes go to NodeIndex. The
                            // two are equal here because no pins have been removed yet.
                            if (table.GetPinVal(j, i) == TTPinVal.Undriven)
                            {
                                // An undriven cell on a pulled net takes the pull value. For
                                // example, with Pull0 an Undriven cell becomes Float0.
                                if (relevantNet.FloatValue == FloatValue.Pull0)
                                {
                                    table.OverwriteTruthTableElement(j, index, TTPinVal.Float0);
                                }
                                else if (relevantNet.FloatValue == FloatValue.Pull1)
                                {
                                    table.OverwriteTruthTableElement(j, index, TTPinVal.Float1);
                                }
                            }

                            // Work out if we've got a floating pin attached to a logic net - if so we need to remove any rows that aren't at the pull value
                            if (rtNode.RelevantNet.IsLogicNet)
                            {
                                // The name is the inverse of the test: this is true only when no
                                // test, board or untyped component sits on the net. Only then is
                                // the pull trusted to hold the net at its value.
                                bool hasOtherNonPinActivePin = !(relevantNet.AllConnectedPins.Any(
                                    p => p.Component.IsTestComponent ||
                                    p.Component.ComponentType == NCCompType.Board ||
                                    p.Component.ComponentType == NCCompType.None));
                                if (hasOtherNonPinActivePin)
                                {
                                    TTPinVal val = table.GetPinVal(j, index);
                                    // A row that drives the net against its pull is dropped. For
                                    // example, on a Pull0 net a row with One is removed.
                                    if ((relevantNet.FloatValue == FloatValue.Pull0 && val == TTPinVal.One) ||
                                    (relevantNet.FloatValue == FloatValue.Pull1 && val == TTPinVal.Zero))
                                    {
                                        rowsToRemove.Add(j);
                                    }
                                }
                            }
                        }

                        if (rowsToRemove.Count > 0)
                        {
                            // Rows are collected first and removed after the scan, so row indices
                            // stay valid while the loop runs.
                            table.RemoveTruthTableRows(rowsToRemove);
                        }
                    }
                }
                else if (ncNode is NCNetBase)
                {
                    NCNetBase net = (NCNetBase)ncNode;
                    if (net.FloatValue != FloatValue.None && !net.IsJtagAccessible)
                    {
                        // If any leaf block drives this link net bidirectionally, nothing is
                        // changed, because tristate contention cannot be judged from the outputs
                        // alone.
                        bool otherTristateOutputs = net.LogicBlocks.Where(l => l.Key.SubBlocks.Count == 0 && l.Value == NCLogicBlockIOType.Bidirectional).Any();

                        if (!otherTristateOutputs)
                        {
                            List<NCLogicBlock> outputNodes = net.LogicBlocks.Where(l => l.Key.SubBlocks.Count == 0 && l.Value == NCLogicBlockIOType.Output).Select(l => l.Key).ToList();

                            var highZLists = from b in outputNodes
                                             let rows = b.GetHighZRows(net)
                                             select new
                                             {
                                                 LogicBlock = b,
                                                 HighZRows = rows
                                             };

                            foreach (var highZs in highZLists)
                            {
                                foreach (TruthTableValue[] highZRow in highZs.HighZRows)
                                {
                                    // If a test component is on the link net, it may drive the
                                    // net, so no row is removed or rewritten for it.
                                    bool currentNetHasTestComponent = net.AllConnectedPins.Where(p => p.Component.IsTestComponent).Any();
                                    List<int> rowsToRemove = new List<int>();
                                    TruthTableBuilder table = factory.Table;

                                    if (!currentNetHasTestComponent)
                                    {
                                        // The loop re-applies the same edits once for each high-Z
                                        // row of each output block. The highZRow values themselves
                                        // are never consulted.
                                        for (int j = 0; j < factory.Table.NumRows; j++)
                                        {
                                            int index = rtNode.NodeIndex;

                                            TTPinVal val = table.GetPinVal(j, i);
                                            if (val == TTPinVal.One)
                                            {
                                                // A value that matches the pull becomes the pulled
                                                // form, and an opposing value removes the row. For
                                                // example, with Pull1 a One becomes Float1 and a
                                                // Zero row is removed.
                                                if (net.FloatValue == FloatValue.Pull1)
                                                {
                                                    table.OverwriteTruthTableElement(j, index, TTPinVal.Float1);
                                                }
                                                else if (net.FloatValue == FloatValue.Pull0)
                                                {
                                                    rowsToRemove.Add(j);
                                                }
                                            }
                                            else if (val == TTPinVal.Zero)
                                            {
                                                if (net.FloatValue == FloatValue.Pull0)
                                                {
                                                    table.OverwriteTruthTableElement(j, index, TTPinVal.Float0);
                                                }
                                                else if (net.FloatValue == FloatValue.Pull1)
                                                {
                                                    rowsToRemove.Add(j);
                                                }
                                            }
                                        }
                                    }

                                    if (rowsToRemove.Count > 0)
                                        table.RemoveTruthTableRows(rowsToRemove);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Given that we have a Power/Ground constraint, in some cases this node can't be set as it would make this logic block unsatisfiable
        /// </summary>
        /// <param name="constraint">the constraint to add</param>
        /// <param name="table">the table factory whose rows are constrained</param>
        /// <returns>false if no rows remain once the constraint is applied</returns>
        private bool AddConstraintAtConstructionTime(RTLogicConstraint constraint, RTTruthTableFactory table)
        {
            m_powGndConstraints.Add(constraint);
            // ExtractConstrainedRows narrows the factory's constrained row set. A count of zero
            // means that the constraints gathered so far cannot all hold at once.
            table.ExtractConstrainedRows(constraint);

            // The constraint has already been added to m_powGndConstraints before this check, even
            // when it makes the block unsatisfiable.
            if (table.ConstrainedNumRows == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// This works out how Power/Ground pins put logical constraints upon this logic block
        /// </summary>
        private void DeterminePwrGndConstraintsAtConstructionTime(RTTruthTableFactory table)
        {
            foreach (var node in m_nodes)
            {
                // Power nets force the node High and ground nets force it Low. In both cases the
                // constraint is marked as a power/ground constraint.
                if (node.RelevantNet.IsPowerGround)
                {
                    RTLogicConstraint constraint;
                    if (node.RelevantNet.Category == NetCategory.Power)
                    {
                        constraint = new RTLogicConstraint(node, DriveValue.High, true, false, new FileLocation());
                    }
                    else // gnd
                    {
                        constraint = new RTLogicConstraint(node, DriveValue.Low, true, false, new FileLocation());
                    }

                    if (!AddConstraintAtConstructionTime(constraint, table))
                    {
                        string text = String.Format("Unable to set {0} {1} - causes Logic Block to have no available states.\r\n" +
                                    "The Logic Block consists of {2}", node.DisplayName, constraint.Value == DriveValue.High ? "high" : "low", m_completeBlockString);
                        throw new RTCircuitSetupException(text);
                    }
                }

                // This node will be dropped by RemoveUnneededPins, so its pull value is fixed now
                // as a constraint to keep the remaining rows consistent with it.
                if (node.IsNodePulledInputAlwaysAtFloatValue)
                {
                    // any pulled input pin that cannot be an output and has no other output connected that will always be at the pull value
                    // Will strip out the rows that are not at the pull value

                    DriveValue pullValue;
                    if (node.RelevantNet.Float == FloatValue.Pull1)
                    {
                        pullValue = DriveValue.High;
                    }
                    else
                    {
                        // Any pull other than Pull1 is treated as Low. This relies on
                        // IsNodePulledInputAlwaysAtFloatValue being true only when the net has a
                        // pull.
                        pullValue = DriveValue.Low;
                    }
                    RTLogicConstraint constraint = new RTLogicConstraint(node, pullValue, true, false, new FileLocation());
                    if (!AddConstraintAtConstructionTime(constraint, table))
                    {
                        throw new RTCircuitSetupException(String.Format("unable to set {0} {1} - causes logic block to have no available states.\r\n" +
                            "The Logic Block consists of {2}", node.DisplayName, pullValue == DriveValue.High ? "high" : "low", m_completeBlockString));
                    }
                }
            }
        }

        /// <summary>
        /// Remove set of nodes that are inappropriate - usually PwrGnd pins and pull pins that can't be set to anything else
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="ttFactory"></param>
        private void RemoveNodes(HashSet<RTLogicBlockNode> nodes, RTTruthTableFactory ttFactory)
        {
            // The rows attached to every constraint on a removed node are merged into one set, so
            // that overlapping rows are removed only once.
            HashSet<int> rowsToRemove = new HashSet<int>();
            foreach (var node in nodes)
            {
                foreach (var constraint in m_powGndConstraints)
                {
                    if (constraint.Node == node)
                    {
                        foreach (int attachedRow in constraint.AttachedRows)
                        {
                            if (!rowsToRemove.Contains(attachedRow))
                                rowsToRemove.Add(attachedRow);
                        }
                    }
                }
            }
            // Rows are removed before pins, while each constraint's AttachedRows still refer to
            // the current row numbers.
            ttFactory.Table.RemoveTruthTableRows(rowsToRemove);

            foreach (var node in nodes)
            {
                // The pin is removed by the node's current index, so indices must be reset after
                // every single removal. Otherwise the next node in the set would point at the
                // wrong column.
                m_nodes.Remove(node);
                ttFactory.Table.RemovePin(ttFactory.Table.Pins[node.NodeIndex]);

                // Fix indices of all nodes following removal
                for (int j = 0; j < m_nodes.Count; j++)
                    m_nodes[j].ResetIndex(j);
            }
        }

        /// <summary>
        /// This discovers which nodes are inappropriate - Pwr/Gnd pins and pull pins, and asks for those to be removed
        /// </summary>
        /// <param name="ttFactory">the table factory that defines the logic truth table</param>
        private void RemoveUnneededPins(RTTruthTableFactory ttFactory)
        {
            HashSet<RTLogicBlockNode> nodesToRemove = new HashSet<RTLogicBlockNode>();
            foreach (var node in m_nodes)
            {
                // A power or ground pin that could be an output is kept, because the logic may
                // still drive it. The same applies to a pin that is not on a power/ground net.
                if (!node.IsOutputCapable && node.RelevantNet.IsPowerGround)
                {
                    nodesToRemove.Add(node);
                }
                else if (node.IsNodePulledInputAlwaysAtFloatValue)
                {
                    nodesToRemove.Add(node);
                }
            }
            RemoveNodes(nodesToRemove, ttFactory);

            // Removed nodes are kept as unneeded nodes so the logic block can still reach them.
            // Their NodeIndex values are stale after removal.
            m_unneededNodes.AddRange(nodesToRemove);
        }

        /// <summary>
        /// Provides a lookup from the NC object to the corresponding RT object
        /// </summary>
        private class NCtoRTNodeLookup
        {
            private readonly Dictionary<ILogicBlockNode, RTLogicBlockNode> m_dict = new Dictionary<ILogicBlockNode, RTLogicBlockNode>();

            public RTLogicBlockNode this[ILogicBlockNode key]
            {
                get
                {
                    RTLogicBlockNode rtLogicBlockNode;
                    // A missing key returns null instead of throwing. Callers rely on this to
                    // filter out or report nodes that were never mapped.
                    m_dict.TryGetValue(key, out rtLogicBlockNode);
                    return rtLogicBlockNode;
                }
            }

            public void Add(ILogicBlockNode key, RTLogicBlockNode val)
            {
                // Dictionary.Add throws on a duplicate key, so each NC node must appear only once
                // in the block's node list.
                m_dict.Add(key, val);
            }
        }
    }
}
