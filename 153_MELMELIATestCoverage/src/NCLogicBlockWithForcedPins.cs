/*
 * Rebuilds a logic block hierarchy so its truth tables honour a set of forced pin values. A leaf
 * block copies its nodes and gets a filtered table. A composite block recursively rebuilds its two
 * sub-blocks and merges their tables through LogicBlockMerger, which builds the parent's table
 * from the rebuilt sub-blocks. In each leaf table, a row whose input contradicts a forced value is
 * dropped, and forced output columns are replaced by the forced level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.TestCoverage
{
    /// <summary>
    /// Hooks into standard block copying logic and builds a hierarchy of logic blocks with a restricted set of truth table
    /// rows honouring the forced pins
    /// </summary>
    internal class NCLogicBlockWithForcedPins : NCLogicBlock
    {
        public NCLogicBlockWithForcedPins(NCLogicBlock blockToBaseOn, Dictionary<NCPin, TTPinVal> forcedPins)
        {
            // A block with no sub-blocks is a leaf, and only leaves carry truth tables built
            // directly from forced pins.
            if (blockToBaseOn.SubBlocks.Count == 0)
            {
                // Leaf block
                foreach (ILogicBlockNode node in blockToBaseOn.Nodes)
                {
                    AddNode(node);
                }
                m_truthTable = AlterTruthTableToReflectForcedPins(blockToBaseOn, forcedPins);
            }
            else
            {
                // Implement our truth table by merging the two sub blocks
                for (int subBlockNo = 0; subBlockNo < 2; subBlockNo++)
                {
                    NCLogicBlockWithForcedPins newSubBlock = new NCLogicBlockWithForcedPins(blockToBaseOn.SubBlocks[subBlockNo], forcedPins);
                    m_subBlocks.Add(newSubBlock);
                    // Linking the new sub-block back to this block keeps the rebuilt hierarchy
                    // navigable in both directions, as in the block it copies.
                    newSubBlock.m_superBlocks.Add(this);
                }

                ConnectedNodeCollection connectedNodeCollection = new ConnectedNodeCollection(SubBlocks[0], SubBlocks[1]);
                LogicBlockMerger lbMerger = new LogicBlockMerger(SubBlocks[0], SubBlocks[1], connectedNodeCollection);
                NCTruthTable combinedTruthTable = new NCTruthTable(SubBlocks[0].TruthTableKey + "." + SubBlocks[1].TruthTableKey);
                lbMerger.AddNodesFromSubBlocks(this, combinedTruthTable);
                lbMerger.ConstructJointTruthTable(this, combinedTruthTable);
                m_truthTable = combinedTruthTable;
            }
        }

        public static NCTruthTable AlterTruthTableToReflectForcedPins(NCLogicBlock lb, Dictionary<NCPin, TTPinVal> forcedPins)
        {
            Dictionary<int, TTPinVal> forcedPinIndices = new Dictionary<int, TTPinVal>(forcedPins.Count);

            foreach (NCPin pin in forcedPins.Keys)
            {
                // Pins that are not nodes of this block are skipped, so one forcedPins dictionary
                // can be passed down the whole hierarchy unchanged.
                if (lb.Nodes.Contains(pin))
                {
                    forcedPinIndices[lb.GetNodeIndex(pin)] = forcedPins[pin];
                }
            }

            return AlterTruthTableToReflectForcedPins(lb, forcedPinIndices);
        }

        private static NCTruthTable AlterTruthTableToReflectForcedPins(NCLogicBlock lb, Dictionary<int, TTPinVal> forcedPinIndices)
        {
            NCTruthTable alteredTruthTable = new NCTruthTable(lb.TruthTableKey + "_faulty");

            foreach (string nodeTTName in lb.NodesTTNames)
            {
                alteredTruthTable.AddPin(nodeTTName);
            }

            for (int rowIdx = 0; rowIdx < lb.NumTruthTableRows; rowIdx++)
            {
                TruthTableValue[] row = lb.CopyTruthTableRow(rowIdx);
                bool foundConflict = false;

                for (int pinIdx = 0; pinIdx < row.Length; pinIdx++)
                {
                    if (forcedPinIndices.Keys.Contains(pinIdx))
                    {
                        TTPinVal desiredValue = forcedPinIndices[pinIdx];

                        TruthTableValue tableValue = row[pinIdx];

                        if (tableValue.IsInput)
                        {
                            // A forced input that contradicts the row's required input means the
                            // row can never occur. For example, a row that needs Logic1 on a pin
                            // forced to Logic0 is dropped.
                            if (tableValue.Value == TTPinVal.Logic1 && desiredValue == TTPinVal.Logic0 || tableValue.Value == TTPinVal.Logic0 && desiredValue == TTPinVal.Logic1)
                            {
                                foundConflict = true;
                                break;
                            }
                            else if (desiredValue != TTPinVal.Unknown)
                            {
                                // A known forced value on a compatible input (a matching value or
                                // a don't-care) is replaced by Missing. A forced Unknown leaves
                                // the input as it was.
                                tableValue.Value = TTPinVal.Missing;
                            }
                        }
                        else
                        {
                            // Output columns map Logic1 to LogicHigh, Logic0 to LogicLow and
                            // Unknown to Unknown. Any other forced value leaves the output
                            // unchanged.
                            if (desiredValue == TTPinVal.Logic1)
                            {
                                tableValue.Value = TTPinVal.LogicHigh;
                            }
                            else if (desiredValue == TTPinVal.Logic0)
                            {
                                tableValue.Value = TTPinVal.LogicLow;
                            }
                            else if (desiredValue == TTPinVal.Unknown)
                            {
                                tableValue.Value = TTPinVal.Unknown;
                            }
                        }
                    }
                }

                // Rows without a conflict are kept, including rows that touch no forced pin, so a
                // block with no forced pins keeps every row.
                if (!foundConflict)
                {
                    alteredTruthTable.AddTruthTableRow(row);
                }
            }

            return alteredTruthTable;
        }
    }
}
