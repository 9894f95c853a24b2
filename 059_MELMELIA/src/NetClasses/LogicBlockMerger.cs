/*
 * Merges two logic blocks that are wired together on shared nets into one combined block.
 * SetupNewLogicBlock drives the merge. It gives the new block its nodes and matching truth-table
 * pins. It then takes a unidirectional or a bidirectional path, depending on whether any linked
 * node is an in/out node of its block. Each path checks enable and direction control pins to
 * decide whether the join is allowed, then fills the table from compatible row pairs. Every step
 * reads the two blocks and the ConnectedNodeCollection given to the constructor, and a null result
 * means the merged block was not added to the circuit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MELMELIA.Common;

namespace MELMELIA.NetClasses
{
    /// <summary>
    /// Holds the two blocks being joined and the description of which of their nodes are wired
    /// together; one instance serves one merge, and every method reads these three fields.
    /// </summary>
    public class LogicBlockMerger
    {
        // Constructor
        public LogicBlockMerger(NCLogicBlock blockA, NCLogicBlock blockB, ConnectedNodeCollection listsOfConnectedNodes)
        {
            // Stored as given; the A lists in the collection are looked up in blockA's node sets
            // and truth table and the B lists in blockB's, so swapping the blocks without
            // reversing the collection would misalign every lookup.
            m_blockA = blockA;
            m_blockB = blockB;
            m_listsOfConnectedNodes = listsOfConnectedNodes;
        }

        /// <summary>
        /// Builds and registers the merged block, or returns null when the join is refused. Control
        /// bookkeeping and contained blocks are set first, and nodes and pins are added before the
        /// table is filled. The block is attached to the circuit and given its sub-blocks only
        /// after the table was built and no equivalent merged block was found, so a refused merge
        /// never adds the new block to the circuit.
        /// </summary>
        public NCLogicBlock SetupNewLogicBlock(bool setCombinedOnEnDirOnChild)
        {
            NCLogicBlock newBlock = new NCLogicBlock();

            // The table key joins both source keys with a dot; keys "AND2" and "INV" give
            // "AND2.INV".
            NCTruthTable newTT = new NCTruthTable(m_blockA.TruthTableKey + "." + m_blockB.TruthTableKey);

            // The combined-on-en/dir flag is inherited if either source block carries it, or
            // forced by the caller.
            if (m_blockA.CombinedOnEnDir || m_blockB.CombinedOnEnDir || setCombinedOnEnDirOnChild)
            {
                newBlock.CombinedOnEnDir = true;
            }

            newBlock.AddEnDirCombineNodesForBlock(m_blockA, m_listsOfConnectedNodes.AllNodesInBlockA);
            newBlock.AddEnDirCombineNodesForBlock(m_blockB, m_listsOfConnectedNodes.AllNodesInBlockB);

            newBlock.AddEnDirCombineNodesFromBlock(m_blockA);
            newBlock.AddEnDirCombineNodesFromBlock(m_blockB);

            // When the caller did not force the flag, it may still be set here, but only if at
            // least one en/dir combine node was gathered above.
            if (newBlock.EnDirCombineNodes.Count > 0 && !setCombinedOnEnDirOnChild)
            {
                newBlock.MarkCombinedOnEnDirIfAllLinkedNodesAreEnDir(m_listsOfConnectedNodes);
            }

            newBlock.AddContainedBlocks(m_blockA);
            newBlock.AddContainedBlocks(m_blockB);

            // Pins are added to the table alongside the block's nodes, so this must come before
            // SetupTruthTable, whose row building sizes each row from newBlock.Nodes.
            AddNodesFromSubBlocks(newBlock, newTT);

            // A false result from the checks, or an ArgumentException thrown while building the
            // table, both end the merge with null.
            try
            {
                if (!SetupTruthTable(newBlock, newTT))
                {
                    return null;
                }
            }
            catch (ArgumentException)
            {
                return null;
            }

            // For a block flagged as en/dir-combined, an existing circuit block with an equivalent
            // node set takes its place. The two source blocks are attached to it as sub-blocks,
            // unless it is one of them or already a super block of it, and no new block is
            // returned.
            if (newBlock.CombinedOnEnDir)
            {
                foreach (NCLogicBlock blk in m_blockA.Circuit.EnDirMergeLogicBlocks)
                {
                    if (newBlock.HasEquivalentNodeSet(blk))
                    {
                        if (blk != m_blockA && !m_blockA.SuperBlocks.Contains(blk))
                        {
                            blk.AddSubBlock(m_blockA);
                        }

                        if (blk != m_blockB && !m_blockB.SuperBlocks.Contains(blk))
                        {
                            blk.AddSubBlock(m_blockB);
                        }

                        return null;
                    }
                }
            }

            // Enable control nets are built from the new table first and then extended with those
            // of both source blocks.
            newBlock.CreateBlockAndSubBlockEnableControlNodeNets(newTT);
            newBlock.AddToBlockAndSubBlockEnableControlNodeNets(m_blockA);
            newBlock.AddToBlockAndSubBlockEnableControlNodeNets(m_blockB);

            // From here the merged block becomes part of the circuit and takes the source blocks
            // as sub-blocks; the table is assigned directly only after that.
            newBlock.AddToCircuit(m_blockA.Circuit);
            newBlock.AddSubBlock(m_blockA);
            newBlock.AddSubBlock(m_blockB);

            newBlock.DirectSetTruthTable(newTT);

            // Recorded so later merges can find it through the equivalence search above.
            if (newBlock.CombinedOnEnDir)
            {
                newBlock.Circuit.EnDirMergeLogicBlocks.Add(newBlock);
            }

            return newBlock;
        }

        /// <summary>
        /// Gives the merged block its nodes and the truth table its matching pins in three passes:
        /// B's unlinked nodes, then A's unlinked nodes, then entries for the linked nets. Linked
        /// nodes are not copied one by one, because on the merged block each linked net is
        /// represented by one shared node.
        /// </summary>
        public void AddNodesFromSubBlocks(NCLogicBlock newBlock, NCTruthTable newTT)
        {
            // Only nodes outside the linked sets are copied, and each one's own key becomes its
            // pin name.
            foreach (ILogicBlockNode node in m_blockB.Nodes)
            {
                if (!m_listsOfConnectedNodes.AllNodesInBlockB.Contains(node))
                {
                    newBlock.AddNode(node);
                    newTT.AddPin(node.Key);
                }
            }

            foreach (ILogicBlockNode node in m_blockA.Nodes)
            {
                if (!m_listsOfConnectedNodes.AllNodesInBlockA.Contains(node))
                {
                    newBlock.AddNode(node);
                    newTT.AddPin(node.Key);
                }
            }

            // Each pair lists the nodes of A and of B on one linked net, and every B node is
            // visited once per A node; a pin is added only when AddNode reports true for the node.
            foreach (ConnectedNodeCollection.ConnectedNodeListPair connectedNodes in m_listsOfConnectedNodes.ListsOfConnectedNodes)
            {
                foreach (ILogicBlockNode nodeInBlockB in connectedNodes.NodesInBlockB)
                {
                    foreach (ILogicBlockNode nodeInBlockA in connectedNodes.NodesInBlockA)
                    {
                        // A linked pin is represented by its super net, whose key becomes the pin
                        // name.
                        if (nodeInBlockB is NCPin)
                        {
                            if (newBlock.AddNode(nodeInBlockB.LogicBlockRelevantNet.SuperNet))
                            {
                                newTT.AddPin(nodeInBlockB.LogicBlockRelevantNet.SuperNet.Key);
                            }
                        }
                        else
                        {
                            if (newBlock.AddNode(nodeInBlockB))
                            {
                                // For other nodes, the pin name joins both keys in string.Compare
                                // order, so it does not depend on which side a node came from;
                                // keys "N2" on B and "N10" on A give "N10-N2".
                                if (string.Compare(nodeInBlockB.Key, nodeInBlockA.Key) < 0)
                                {
                                    newTT.AddPin(nodeInBlockB.Key + "-" + nodeInBlockA.Key);
                                }
                                else
                                {
                                    newTT.AddPin(nodeInBlockA.Key + "-" + nodeInBlockB.Key);
                                }
                            }
                        }
                    }
                }
            }
        }

        // Tests whether any connectedNodes are also bidirectional inputs on the blocks
        private bool HasBidirLinkedNode()
        {
            // Returns true at the first linked node that its own block lists among its in/out
            // nodes, checking A-side nodes against m_blockA and B-side nodes against m_blockB;
            // with no linked pairs it returns false.
            foreach (ConnectedNodeCollection.ConnectedNodeListPair connectedNodes in m_listsOfConnectedNodes.ListsOfConnectedNodes)
            {
                foreach (ILogicBlockNode node in connectedNodes.NodesInBlockA)
                {
                    if (m_blockA.InOutNodes.Contains(node))
                    {
                        return true;
                    }
                }

                foreach (ILogicBlockNode node in connectedNodes.NodesInBlockB)
                {
                    if (m_blockB.InOutNodes.Contains(node))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Any in/out node on a linked net selects the bidirectional path; otherwise the
        /// unidirectional path is used.
        /// </summary>
        private bool SetupTruthTable(NCLogicBlock newBlock, NCTruthTable newTT)
        {
            if (!HasBidirLinkedNode())
            {
                return SetupUniDirTruthTable(newBlock, newTT);
            }
            else
            {
                return SetupBiDirTruthTable(newBlock, newTT);
            }
        }

        /// <summary>
        /// Returns false to refuse the join; otherwise fills the table and returns true. The four
        /// flags record, per block, whether its linked nodes include an input or an active output;
        /// a node listed as both counts only as an input because of the else-if.
        /// </summary>
        private bool SetupUniDirTruthTable(NCLogicBlock newBlock, NCTruthTable newTT)
        {
            // Check that at least 1 of the nodes are a logic input and the other an active output
            bool blockAHasActiveOutput = false;
            bool blockAHasInput        = false;
            bool blockBHasActiveOutput = false;
            bool blockBHasInput        = false;

            bool foundAtLeastOneValidDominantState = false;
            bool allNodesToBeConnectedAreInputs = false;

            foreach (ILogicBlockNode node in m_listsOfConnectedNodes.AllNodesInBlockA)
            {
                if (m_blockA.InputNodes.Contains(node))
                {
                    blockAHasInput = true;
                }
                else if (m_blockA.ActiveOutputNodes.Contains(node))
                {
                    blockAHasActiveOutput = true;
                }
            }

            foreach (ILogicBlockNode node in m_listsOfConnectedNodes.AllNodesInBlockB)
            {
                if (m_blockB.InputNodes.Contains(node))
                {
                    blockBHasInput = true;
                }
                else if(m_blockB.ActiveOutputNodes.Contains(node))
                {
                    blockBHasActiveOutput = true;
                }
            }

            // Looks for one A/B node pair on the same net where one side is an input and the other
            // an active output, in either direction. The inner break leaves only the A loop and
            // the check below leaves the B loop; later pairs are still visited but cannot clear
            // the flag.
            foreach (ConnectedNodeCollection.ConnectedNodeListPair connectedNodes in m_listsOfConnectedNodes.ListsOfConnectedNodes)
            {
                foreach (ILogicBlockNode nodeInBlockB in connectedNodes.NodesInBlockB)
                {
                    foreach (ILogicBlockNode nodeInBlockA in connectedNodes.NodesInBlockA)
                    {
                        if (m_blockB.InputNodes.Contains(nodeInBlockB) && m_blockA.ActiveOutputNodes.Contains(nodeInBlockA))
                        {
                            foundAtLeastOneValidDominantState = true;
                            break;
                        }

                        if (m_blockB.ActiveOutputNodes.Contains(nodeInBlockB) && m_blockA.InputNodes.Contains(nodeInBlockA))
                        {
                            foundAtLeastOneValidDominantState = true;
                            break;
                        }
                    }

                    if (foundAtLeastOneValidDominantState)
                    {
                        break;
                    }
                }
            }

            // Without such a pair, the join can still go ahead only if both blocks drive the link
            // with active outputs and a sub-block has an input on one of the linked nets; the flag
            // set here later lets the blocks combine directly.
            if (!foundAtLeastOneValidDominantState)
            {
                if (blockAHasActiveOutput && blockBHasActiveOutput)
                {
                    if (IsMultiOutputsIntoOtherBlock())
                    {
                        allNodesToBeConnectedAreInputs = true;
                    }
                    else return false;
                }
                else
                {
                    return false;
                }
            }

            // Skipped only in the clear case where exactly one block has linked inputs and exactly
            // one has linked active outputs, for example A driving an output into an input of B;
            // that case goes straight to ConstructJointTruthTable below.
            if (!(blockAHasInput ^ blockBHasInput) || !(blockAHasActiveOutput ^ blockBHasActiveOutput))
            {
                // Exactly one block drives the link. The block without linked active outputs is
                // passed first to CheckDirAndEnPinsOKMerge, with the reversed collection when that
                // block is B, and the join is refused if the check fails.
                if (blockAHasActiveOutput ^ blockBHasActiveOutput)
                {
                    if (!blockAHasActiveOutput)
                    {
                        
                        if (!CheckDirAndEnPinsOKMerge(m_blockA, m_blockB, m_listsOfConnectedNodes))
                        {
                            newTT = null;
                            return false;
                        }
                    }
                    else
                    {
                        
                        if (!CheckDirAndEnPinsOKMerge(m_blockB, m_blockA, m_listsOfConnectedNodes.Reversed))
                        {
                            newTT = null;
                            return false;
                        }
                    }
                }
                else
                {
                    // Trying to connect multiple outputs to multiple inputs! may not be able to proceed

                    // flag to indicate that we can combine the blocks
                    bool canCombine = false;

                    // Set when the sub-block check above allowed two driving blocks to join, which
                    // skips the enable-pin tests.
                    if (allNodesToBeConnectedAreInputs)
                    {
                        canCombine = true;
                    }

                    // 1. Discover whether either block has been pruned to only have outputs which are overridden by an enable pin or direction pin
                    //
                    // 2. If one (or both) block(s) has only 1 enable control pin and all overridden outputs are controlled by it then we'll accept the Join provided
                    //    the standby state is zero on one block and 1 on the other otherwise we cannot Join the blocks
                    //
                    // 3. If either block has multiple enable control pins then all overridden outputs on the other block must be controlled by them and they must not contain any
                    //    exclusively controlling any of the connected outputs (otherwise the pin will only have controlled half of that block and is therefore redundant as this point in the simulation)
                    //
                    // 4. If this fails to pass then we cannot Join the blocks and the join will be aborted

                    if (!canCombine && m_blockA.EnableControlNodes.Count == 1 && m_blockB.EnableControlNodes.Count == 1)
                    {
                        // check whether the single enable control node on each block is the same
                        if (m_blockA.EnableControlNodes.Keys.First().LogicBlockRelevantNet.SuperNet == m_blockB.EnableControlNodes.Keys.First().LogicBlockRelevantNet.SuperNet)
                        {
                            // ensure that each block behaves exactly opposite to each other when disabled i.e. this is to ensure that the pin doesn't end up redundant and en push any output to the state which it desires!
                            if (m_blockA.DetermineDisableValue(m_blockA.EnableControlNodes.Keys.First()) != m_blockB.DetermineDisableValue(m_blockB.EnableControlNodes.Keys.First()))
                            {
                                // Same enable net on both blocks: accepted only when the two
                                // blocks disable to different values.
                                canCombine = true;
                            }
                        }
                        else
                        {
                            // Different single enable nets on the two blocks are accepted without
                            // comparing disable values.
                            canCombine = true;
                        }
                    }

                    // Fallback when a block has several enable controls, or when the
                    // single-control test failed. Every linked B node must be an enable control of
                    // B and be paired on its net with at least one enable control of A; a net with
                    // no B nodes imposes no condition.
                    if (!canCombine && m_blockA.EnableControlNodes.Count >= 1 && m_blockB.EnableControlNodes.Count >= 1)
                    {
                        bool allPinsOnBlockBControlledByEn = true;

                        foreach (ConnectedNodeCollection.ConnectedNodeListPair connectedNodes in m_listsOfConnectedNodes.ListsOfConnectedNodes)
                        {
                            foreach (ILogicBlockNode nodeInBlockB in connectedNodes.NodesInBlockB)
                            {
                                bool isControlledByEn = false;

                                if (m_blockB.EnableControlNodes.ContainsKey(nodeInBlockB))
                                {
                                    foreach (ILogicBlockNode nodeInBlockA in connectedNodes.NodesInBlockA)
                                    {
                                        if (m_blockA.EnableControlNodes.ContainsKey(nodeInBlockA))
                                        {
                                            isControlledByEn = true;
                                            break;
                                        }
                                    }
                                }

                                if (!isControlledByEn)
                                {
                                    allPinsOnBlockBControlledByEn = false;
                                }
                            }
                        }

                        if (allPinsOnBlockBControlledByEn)
                        {
                            canCombine = true;
                        }
                    }

                    // True is returned either way, so the caller keeps the merged block. A refused
                    // combination is recorded only through AddError, and the table then gets no
                    // rows from this call.
                    if (canCombine)
                    {
                        ConstructJointTruthTable(newBlock, newTT);
                    }
                    else
                    {
                        newBlock.AddError(FormattableStringFactory.Create("cannot create combined block truthtable (could be a logic loop)"));
                    }

                    return true;
                }
            }

            ConstructJointTruthTable(newBlock, newTT);

            return true;
        }

        /// <summary>
        /// Returns true as soon as one reason to allow the join is found, and false only if every
        /// linked net fails all three tests. lbOne is the block whose nodes appear in the A lists
        /// of the collection passed in.
        /// </summary>
        internal static bool CheckDirAndEnPinsOKMerge(NCLogicBlock lbOne, NCLogicBlock lbTwo, ConnectedNodeCollection listsOfConnectedNodes)
        {
            bool releventDirPinIsNotOnInput = false;

            foreach (ConnectedNodeCollection.ConnectedNodeListPair connectedNodes in listsOfConnectedNodes.ListsOfConnectedNodes)
            {
                foreach (ILogicBlockNode node in connectedNodes.NodesInBlockA)
                {
                    // First test: a linked node of lbOne that is neither a direction nor an enable
                    // control of lbOne.
                    if (!lbOne.DirectionControlNodes.ContainsKey(node) && !lbOne.EnableControlNodes.ContainsKey(node))
                    {
                        releventDirPinIsNotOnInput = true;
                        break;
                    }

                    // Also if this is a output pin then see if there is its respective input pin and see if the dir and en controls contain it
                    // we need to only combine this block if it also doeesn't have an enable or direction pin
                    IEnumerable<ILogicBlockNode> inputPinsThatAreNotOutputs = lbTwo.InputNodes.Where(n => !lbTwo.OutputNodes.Contains(n));

                    // Second test: lbTwo's pins that are inputs but not outputs match this net's
                    // B-side nodes exactly in number, and all of them appear among those nodes.
                    // Input-only pins {P1, P2} with net nodes [P1, P2] pass; with [P1, P3] the
                    // intersection has one element, so they do not.
                    if (inputPinsThatAreNotOutputs.Count() == connectedNodes.NodesInBlockB.Count)
                    {
                        if (inputPinsThatAreNotOutputs.Intersect(connectedNodes.NodesInBlockB).Count() == connectedNodes.NodesInBlockB.Count)
                        {
                            releventDirPinIsNotOnInput = true;
                            break;
                        }
                    }
                }

                // Third test: lbOne, including its sub-blocks, does not treat this net's B-side
                // nodes as enable or direction pins.
                if (!lbOne.BlockOrSubBlocksContainsThesePinsAsEnOrDir(connectedNodes.NodesInBlockB))
                {
                    releventDirPinIsNotOnInput = true;
                    break;
                }
            }

            return releventDirPinIsNotOnInput;
        }

        /// <summary>
        /// True if a sub-block of B, or else of A, has one of its own input nodes on the same super
        /// net as any of that block's linked nodes. B's sub-blocks are searched first and A's only
        /// when B gives no match; a block without sub-blocks contributes false.
        /// </summary>
        private bool IsMultiOutputsIntoOtherBlock()
        {
            bool foundAtLeast1MergableOutput = false;

            if (m_blockB.SubBlocks.Count > 0)
            {
                foundAtLeast1MergableOutput = m_blockB.SubBlocks
                                              .Cast<NCLogicBlock>()
                                              .SelectMany(subBlock => subBlock.Nodes.Cast<ILogicBlockNode>(),   (subBlock, n) => new { subBlock, n })
                                              .SelectMany(a => m_listsOfConnectedNodes.AllNodesInBlockB.Cast<ILogicBlockNode>(), (a, n2) => new { a, n2 })
                                              .Where(a => a.n2.LogicBlockRelevantNet.SuperNet == a.a.n.LogicBlockRelevantNet.SuperNet)
                                              .Where(a => a.a.subBlock.InputNodes.Contains(a.a.n))
                                              .Select(a => a.a.n)
                                              .Any();
            }

            if (foundAtLeast1MergableOutput)
            {
                return foundAtLeast1MergableOutput;
            }

            if (m_blockA.SubBlocks.Count > 0)
            {
                foundAtLeast1MergableOutput = m_blockA.SubBlocks
                                              .Cast<NCLogicBlock>()
                                              .SelectMany(subBlock => subBlock.Nodes.Cast<ILogicBlockNode>(),   (subBlock, n) => new { subBlock, n })
                                              .SelectMany(a => m_listsOfConnectedNodes.AllNodesInBlockA.Cast<ILogicBlockNode>(), (a, n2) => new { a, n2 })
                                              .Where(a => a.n2.LogicBlockRelevantNet.SuperNet == a.a.n.LogicBlockRelevantNet.SuperNet)
                                              .Where(a => a.a.subBlock.InputNodes.Contains(a.a.n))
                                              .Select(a => a.a.n)
                                              .Any();
            }

            return foundAtLeast1MergableOutput;
        }

        /// <summary>
        /// Refuses the join when the en/dir check fails in either orientation. Otherwise it copies
        /// direction controls onto the merged block, fills the table and returns true.
        /// </summary>
        private bool SetupBiDirTruthTable(NCLogicBlock newBlock, NCTruthTable newTT)
        {
            bool combineOk = BidirCheckEnAndDirPinsOkMerge();

            if (!combineOk)
            {
                newTT = null;
                return false;
            }

            // Special case where one block doesn't have a direction control; we should first apply that bidir block's enAndDir pins to the unidirectional block BEFORE we then apply the bidir block's dir pins to the combined block
            // this basically simulates how during an interconnect test the driver will enable or disable the bidirectional based on a condition on the unidirectional block and it is a necessary special case for grabbing ICs in the tests/parallel_interconnect_full_coverage/ICs directory
            if (m_blockA.DirectionControlNodes.Count == 0 || m_blockB.DirectionControlNodes.Count == 0)
            {
                NCLogicBlock unidirBlock;
                NCLogicBlock bidirBlock;

                // When neither block has direction controls, A is treated as the unidirectional
                // block and B as the bidirectional one.
                if (m_blockA.DirectionControlNodes.Count == 0)
                {
                    unidirBlock = m_blockA;
                    bidirBlock = m_blockB;
                }
                else
                {
                    unidirBlock = m_blockB;
                    bidirBlock = m_blockA;
                }

                AddDirectionNodesFromOtherBlock(newBlock, m_listsOfConnectedNodes, bidirBlock);
                AddDirectionNodesFromBlockEnPins(newBlock, m_listsOfConnectedNodes, unidirBlock);
            }
            else
            {
                // Both blocks have direction controls, so each block's controls are carried over,
                // A's first.
                AddDirectionNodesFromOtherBlock(newBlock, m_listsOfConnectedNodes, m_blockA);
                AddDirectionNodesFromOtherBlock(newBlock, m_listsOfConnectedNodes, m_blockB);
            }
            
            ConstructJointTruthTable(newBlock, newTT);

            return true;
        }

        /// <summary>
        /// Both orientations must pass; the second call swaps the roles of the blocks and passes
        /// the reversed collection.
        /// </summary>
        private bool BidirCheckEnAndDirPinsOkMerge()
        {
            if (!CheckEnAndDirPinsOkMerge(m_blockA, m_blockB, m_listsOfConnectedNodes))
            {
                return false;
            }

            if (!CheckEnAndDirPinsOkMerge(m_blockB, m_blockA, m_listsOfConnectedNodes.Reversed))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Counts A-side linked nodes that lbTwo, or its sub-blocks, uses as enable or direction
        /// pins, but only on nets whose B-side nodes lbOne treats the same way. The merge is
        /// refused only when that count equals all linked A-side nodes, for example 3 of 3. With no
        /// linked nodes, 0 equals 0, so the result is also false.
        /// </summary>
        private static bool CheckEnAndDirPinsOkMerge(NCLogicBlock lbOne, NCLogicBlock lbTwo, ConnectedNodeCollection listsOfConnectedNodes)
        {
            int numValidPins = 0;

            foreach (ConnectedNodeCollection.ConnectedNodeListPair connectedNodes in listsOfConnectedNodes.ListsOfConnectedNodes)
            {
                if (lbOne.BlockOrSubBlocksContainsThesePinsAsEnOrDir(connectedNodes.NodesInBlockB))
                {
                    foreach (ILogicBlockNode nodeInBlockA in connectedNodes.NodesInBlockA)
                    {
                        var pinSet = new List<ILogicBlockNode> { nodeInBlockA };

                        if (lbTwo.BlockOrSubBlocksContainsThesePinsAsEnOrDir(pinSet))
                        {
                            numValidPins++;
                        }
                    }
                }
            }

            if (numValidPins == listsOfConnectedNodes.AllNodesInBlockA.Count)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies each direction control of bdBlock onto the merged block. Controlled nodes that
        /// are not linked are kept as they are. Linked pins are replaced by their net's super net
        /// and linked nets are kept, while a linked node of any other kind is dropped.
        /// </summary>
        private static void AddDirectionNodesFromOtherBlock(NCLogicBlock newBlock, ConnectedNodeCollection connectedNodes, NCLogicBlock bdBlock)
        {
            // This bidirectional block has direction control nodes so they'll control directions on the newBlock as well
            foreach (ILogicBlockNode key in bdBlock.DirectionControlNodes.Keys)
            {
                List<ILogicBlockNode> dirControlNodes = new List<ILogicBlockNode>();

                foreach (ILogicBlockNode dirNode in bdBlock.DirectionControlNodes[key])
                {
                    // Look for newNodes within other block, which are still visible on newBlock
                    if (!connectedNodes.AllNodesInBlockA.Contains(dirNode) && !connectedNodes.AllNodesInBlockB.Contains(dirNode))
                    {
                        dirControlNodes.Add(dirNode);
                    }
                    else
                    {
                        if (dirNode is NCPin)
                        {
                            dirControlNodes.Add((dirNode as NCPin).Net.SuperNet);
                        }
                        else if (dirNode is NCNetBase)
                        {
                            dirControlNodes.Add(dirNode as NCNetBase);
                        }
                    }
                }

                // Don't call an override if it's overruled by a direction pin
                ILogicBlockNode nodeToAddTo = key;
                // A linked key is no longer a node of its own in the merged block, so the control
                // is keyed by its super net instead.
                if (connectedNodes.AllNodesInBlockA.Contains(key) || connectedNodes.AllNodesInBlockB.Contains(key))
                {
                    nodeToAddTo = key.LogicBlockRelevantNet.SuperNet;
                }

                // If the merged block already has an explicit direction entry for this key, only
                // nodes missing from that explicit list are appended to its DirectionControlNodes
                // entry; otherwise a new control entry is added.
                if (newBlock.ExplicitSetDirectionNodes != null && newBlock.ExplicitSetDirectionNodes.Keys.Contains<ILogicBlockNode>(nodeToAddTo))
                {
                    foreach (ILogicBlockNode node in dirControlNodes)
                    {
                        if (!newBlock.ExplicitSetDirectionNodes[nodeToAddTo].Contains(node))
                        {
                            newBlock.DirectionControlNodes[nodeToAddTo].Add(node);
                        }
                    }
                }
                else
                {
                    newBlock.AddDirectionControlNode(nodeToAddTo, dirControlNodes);
                }
            }
        }

        /// <summary>
        /// Turns udBlock's enable controls into direction controls on the merged block. For each
        /// enable key, controlled nodes whose super net matches a linked B-side node contribute
        /// that super net. Once any match has been seen, the key, or its super net if the key is
        /// linked, is registered with the collected nets, using the same explicit-entry rule as
        /// AddDirectionNodesFromOtherBlock.
        /// </summary>
        private static void AddDirectionNodesFromBlockEnPins(NCLogicBlock newBlock, ConnectedNodeCollection connectedNodes, NCLogicBlock udBlock)
        {
            // Essentially the en nodes from udBlock appear on bdBlock and novel to newBlock hence we should add those to newBlock to ensure that not only do the en affect direction level len in the final truth table
            foreach (ILogicBlockNode key in udBlock.EnableControlNodes.Keys)
            {
                //Returns that if the direction control contains a node on one half of the join then the dir control applies to the other half in whole (Join Bidirectional Net)
                bool nodeInUdBlockEnAlsoVisibleAlongBdBlock = false;

                List<ILogicBlockNode> dirControlNodes = new List<ILogicBlockNode>();

                foreach (ILogicBlockNode dirNode in udBlock.EnableControlNodes[key])
                {
                    foreach (ILogicBlockNode bdNode in connectedNodes.AllNodesInBlockB)
                    {
                        if (bdNode.LogicBlockRelevantNet.SuperNet == dirNode.LogicBlockRelevantNet.SuperNet)
                        {
                            nodeInUdBlockEnAlsoVisibleAlongBdBlock = true;
                            dirControlNodes.Add(bdNode.LogicBlockRelevantNet.SuperNet);
                        }
                    }
                    if (nodeInUdBlockEnAlsoVisibleAlongBdBlock)
                    {
                        // Don't call an override if it's overruled by a direction pin
                        ILogicBlockNode nodeToAddTo = key;
                        if (connectedNodes.AllNodesInBlockB.Contains(key) || connectedNodes.AllNodesInBlockA.Contains(key))
                        {
                            nodeToAddTo = key.LogicBlockRelevantNet.SuperNet;
                        }

                        if (newBlock.ExplicitSetDirectionNodes != null && newBlock.ExplicitSetDirectionNodes.Keys.Contains<ILogicBlockNode>(nodeToAddTo))
                        {
                            foreach (ILogicBlockNode node in dirControlNodes)
                            {
                                if (!newBlock.ExplicitSetDirectionNodes[nodeToAddTo].Contains(node))
                                {
                                    newBlock.DirectionControlNodes[nodeToAddTo].Add(node);
                                }
                            }
                        }
                        else
                        {
                            newBlock.AddDirectionControlNode(nodeToAddTo, dirControlNodes);                                
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Forms the joined table as the cross product of both source tables, keeping only row
        /// pairs whose values agree on every linked net; 4 rows in A and 3 in B give 12 candidate
        /// pairs. Each kept row takes unlinked columns from their source row and one dominant value
        /// per linked net, then goes through CheckAndAddTruthTableRow.
        /// </summary>
        public void ConstructJointTruthTable(NCLogicBlock newBlock, NCTruthTable newTT)
        {
            int numNodes = newBlock.Nodes.Count;

            for (int rowIndexA = 0; rowIndexA < m_blockA.NumTruthTableRows; rowIndexA++)
            {
                var aRow = m_blockA.CopyTruthTableRow(rowIndexA);

                for (int rowIndexB = 0; rowIndexB < m_blockB.NumTruthTableRows; rowIndexB++)
                {
                    var bRow = m_blockB.CopyTruthTableRow(rowIndexB);

                    if (RowPairCompatibleOnAllLinkedNets(aRow, bRow, out List<TTPinVal> dominantNetValues))
                    {
                        TruthTableValue[] newRow = new TruthTableValue[numNodes];
                        for (int i = 0; i < aRow.Length; i++)
                        {
                            // Source rows are indexed in the order of their block's Nodes list,
                            // and each unlinked value is moved to that node's column in the merged
                            // block.
                            ILogicBlockNode n = m_blockA.Nodes[i];
                            if (!m_listsOfConnectedNodes.AllNodesInBlockA.Contains(n))
                            {
                                int j = newBlock.GetNodeIndex(n);
                                newRow[j] = new TruthTableValue(aRow[i].Value);
                            }
                        }

                        for (int i = 0; i < bRow.Length; i++)
                        {
                            ILogicBlockNode n = m_blockB.Nodes[i];
                            if (!m_listsOfConnectedNodes.AllNodesInBlockB.Contains(n))
                            {
                                int j = newBlock.GetNodeIndex(n);
                                newRow[j] = new TruthTableValue(bRow[i].Value);
                            }
                        }

                        int iLinkedNet = 0;
                        // dominantNetValues was filled by the same iteration over
                        // ListsOfConnectedNodes, so iLinkedNet pairs each net with its value. The
                        // column is found from the pair's first A-side node, so every pair needs
                        // at least one A-side node. A pin's super net or the net itself locates
                        // the column, and when no column is found the value is not written.
                        foreach (ConnectedNodeCollection.ConnectedNodeListPair connectedNodes in m_listsOfConnectedNodes.ListsOfConnectedNodes)
                        {
                            ILogicBlockNode connectedNode = connectedNodes.NodesInBlockA[0];

                            int nodeIndex = -1;

                            if (connectedNode is NCPin)
                            {
                                nodeIndex = newBlock.GetNodeIndex(connectedNode.LogicBlockRelevantNet.SuperNet);
                            }
                            else if (connectedNode is NCNetBase)
                            {
                                nodeIndex = newBlock.GetNodeIndex(connectedNode as NCNetBase);
                            }

                            if (nodeIndex >= 0)
                            {
                                newRow[nodeIndex] = new TruthTableValue(dominantNetValues[iLinkedNet]);
                            }

                            iLinkedNet++;
                        }

                        newTT.CheckAndAddTruthTableRow(newRow);
                    }
                }
            }

            // Runs once, after all row pairs, on the finished table.
            RemoveRowsWhichImplyHoldingState(newTT);
        }

        /// <summary>
        /// Stops at the first linked net whose values conflict. On success, the list holds one
        /// dominant value per net in ListsOfConnectedNodes order; on failure it holds only the nets
        /// that passed before the conflict.
        /// </summary>
        public bool RowPairCompatibleOnAllLinkedNets(TruthTableValue[] rowA, TruthTableValue[] rowB, out List<TTPinVal> dominantNetValues)
        {
            dominantNetValues = new List<TTPinVal>();

            foreach (ConnectedNodeCollection.ConnectedNodeListPair connectedNodes in m_listsOfConnectedNodes.ListsOfConnectedNodes)
            {
                if (!RowPairCompatibleOnLinkedNet(rowA, rowB, connectedNodes.NodesInBlockA, connectedNodes.NodesInBlockB, out TTPinVal dominantNetValue))
                {
                    return false;
                }

                dominantNetValues.Add(dominantNetValue);
            }

            return true;
        }

        private bool RowPairCompatibleOnLinkedNet(TruthTableValue[] rowA, TruthTableValue[] rowB, List<ILogicBlockNode> aPinsOnNet, List<ILogicBlockNode> bPinsOnNet, out TTPinVal dominantNetValue)
        {
            // Gathers the values of every A-side node from rowA and every B-side node from rowB
            // into one array, A values first, each found through its own block's node index.
            TruthTableValue[] valuesOnNet = new TruthTableValue[aPinsOnNet.Count + bPinsOnNet.Count];

            for (int i = 0; i < aPinsOnNet.Count; i++)
            {
                valuesOnNet[i] = rowA[m_blockA.GetNodeIndex(aPinsOnNet[i])];
            }

            for (int i = 0; i < bPinsOnNet.Count; i++)
            {
                valuesOnNet[i + aPinsOnNet.Count] = rowB[m_blockB.GetNodeIndex(bPinsOnNet[i])];
            }

            return AllPinsCompatible(valuesOnNet, out dominantNetValue);
        }

        private static bool AllPinsCompatible(TruthTableValue[] valuesToCheck, out TTPinVal dominantValue)
        {
            // Compatibility needs both a dominant value and no value that opposes it; the && skips
            // the second check when the first fails.
            return GetDominantValue(valuesToCheck, out dominantValue) && SetOfValuesHasNoConflictsWithValue(valuesToCheck, dominantValue);
        }

        // Can only have different values if No Conflicts
        // High & Low = conflict, 0 & 1 = conflict
        // High & 0 = conflict, Low & 1 = conflict
        // High & 1 = 1, Low & 0 = 0
        // High & Low & 1 & 0 = conflict
        // X & High/Low/1/0 = High/Low/1/0
        // High/Low & X & Z = High/Low
        // X & Z = X
        private static bool GetDominantValue(TruthTableValue[] valuesOnSameSupernet, out TTPinVal dominantValue)
        {
            // Starts from Hi_Z, which any driven value replaces; Hi_Z inputs match no case and are
            // ignored. [X, Hi, One] gives X, then Hi, then One. [One, Hi] stays One, because Hi
            // does not replace One. [Hi, Zero] fails at Zero. An empty or all-Hi_Z set yields Hi_Z
            // and true.
            dominantValue = TTPinVal.Hi_Z;

            for (int i = 0; i < valuesOnSameSupernet.Length; i++)
            {
                switch (valuesOnSameSupernet[i].Value)
                {
                    case TTPinVal.Hi:
                        if (dominantValue == TTPinVal.Lo || dominantValue == TTPinVal.Zero)
                        {
                            return false;
                        }
                        else if (dominantValue != TTPinVal.One)
                        {
                            dominantValue = TTPinVal.Hi;
                        }
                        break;

                    case TTPinVal.Lo:
                        if (dominantValue == TTPinVal.Hi || dominantValue == TTPinVal.One)
                        {
                            return false;
                        }
                        else if (dominantValue != TTPinVal.Zero)
                        {
                            dominantValue = TTPinVal.Lo;
                        }
                        break;

                    case TTPinVal.One:
                        if (dominantValue == TTPinVal.Lo || dominantValue == TTPinVal.Zero)
                        {
                            return false;
                        }
                        dominantValue = TTPinVal.One;
                        break;

                    case TTPinVal.Zero:
                        if (dominantValue == TTPinVal.Hi || dominantValue == TTPinVal.One)
                        {
                            return false;
                        }
                        dominantValue = TTPinVal.Zero;
                        break;

                    case TTPinVal.X:
                        // X replaces only the initial Hi_Z, so any Hi, Lo, One or Zero already
                        // seen outranks it.
                        if (dominantValue == TTPinVal.Hi_Z)
                        {
                            dominantValue = TTPinVal.X;
                        }
                        break;
                }
            }

            return true;
        }

        private static bool SetOfValuesHasNoConflictsWithValue(TruthTableValue[] valuesToCheck, TTPinVal value)
        {
            // Rechecks every value against the chosen one. A Hi or One result rejects any Lo or
            // Zero, and a Lo or Zero result rejects any Hi or One; an X or Hi_Z result imposes no
            // condition.
            for (int i = 0; i < valuesToCheck.Length; i++)
            {
                switch (value)
                {
                    case TTPinVal.Hi:
                    case TTPinVal.One:
                        if (valuesToCheck[i].Value == TTPinVal.Lo || valuesToCheck[i].Value == TTPinVal.Zero)
                        {
                            return false;
                        }

                        break;

                    case TTPinVal.Lo:
                    case TTPinVal.Zero:
                        if (valuesToCheck[i].Value == TTPinVal.Hi || valuesToCheck[i].Value == TTPinVal.One)
                        {
                            return false;
                        }

                        break;
                }
            }

            return true;
        }

        private static void RemoveRowsWhichImplyHoldingState(NCTruthTable tt)
        {
            // An empty table is skipped; otherwise the rows that GetRowsMakingTruthTableInvalid
            // reports are removed in one call.
            if (tt.NumRows > 0)
            {
                // This section determines which rows contain releases of a pin state and hence are no longer necessary for the truth
                // table to represent and actually break future simulation of the result of setting (say) this block's truth table on
                // an instance of it in the netlist
                List<int> rowsToRemove = tt.GetRowsMakingTruthTableInvalid();

                tt.RemoveTruthTableRows(rowsToRemove);
            }
        }

        /// <summary>
        /// Fixed for the merger's lifetime; the A and B sides of the collection refer to these two
        /// blocks.
        /// </summary>
        private readonly NCLogicBlock                  m_blockA;
        private readonly NCLogicBlock                  m_blockB;
        private readonly ConnectedNodeCollection       m_listsOfConnectedNodes;
    }

    /// <summary>
    /// Exception for failures while setting up a logic block. The second constructor builds its
    /// message with string.Format, so a format string whose placeholders do not match args throws
    /// FormatException.
    /// </summary>
    [Serializable()]
    public class LogicBlockSetupException : Exception
    {
        public LogicBlockSetupException(string s) : base(s) { }
        public LogicBlockSetupException(string format, params object[] args) : base(string.Format(format, args)) { }
    }
}
