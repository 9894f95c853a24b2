/*
 * Turns a Gray code sequence over a set of linked nets into connection-test drive steps for the
 * logic blocks attached to those nets. Each sequence value gives one bit to each link net, by the
 * net's position in the list. SetGraySeqConstraints pushes the matching 0/1 constraints onto a
 * stack supplied by the caller, so they can be popped and removed after that value.
 * DetermineLinkedTestCount must run first: it walks every value once, works out how many inner
 * steps each value needs and stores them in InnerStepCounts. SetupLinkedLogicTests then replays
 * the sequence with those counts, picks truth-table rows per block and writes drive values into
 * each net's Standard-mode arrays through SetDrivenOnNodesInBlock.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MELMELIA.NetClasses;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;
using MELMELIA.Common;

namespace MELMELIA.ConnectionTest
{
	public class CTGraySequence
	{
		/// <summary>
		/// Upper bound on the summed inner step counts; DetermineLinkedTestCount throws once its
		/// running total passes this value.
		/// </summary>
		private const int MaxLinkedLogicTestSteps = 100000;
		private readonly GraySequence m_graySeq;
		private readonly List<RTNet> m_linkNets;
		/// <summary>
		/// One entry per sequence value, filled by DetermineLinkedTestCount and indexed by
		/// SetupLinkedLogicTests; a value whose constraints could not be set gets 0.
		/// </summary>
		internal List<int> InnerStepCounts;

        public CTGraySequence(GraySequence sequence, List<RTNet> linkNets)
		{
			m_graySeq = sequence;
			m_linkNets = linkNets;
        }

		/// <summary>
		/// Counts the total steps for the whole sequence and records the count for each value. A
		/// value's count is the largest chain length over the link nets. A net's chain length is
		/// the most unused rows in any of its blocks, raised for later blocks by (blockIndex / 2) *
		/// (unusedRowCount - 1) + 2. failNode and failVal are written only while failNode is still
		/// null, so the caller sees the first failing constraint.
		/// </summary>
		public int DetermineLinkedTestCount(ref RTLogicBlockNode failNode, ref DriveValue failVal)
        {
            int totalSteps = 0;
            Stack<KeyValuePair<RTLogicBlock, RTLogicConstraint>> constraints = new Stack<KeyValuePair<RTLogicBlock, RTLogicConstraint>>();
            InnerStepCounts = new List<int>();

            // Pre-req: All logic blocks have no rows used initially
			foreach (var net in m_linkNets)
			{
                // Row usage builds up across all values, because each block's available rows are
                // marked used once they have been counted.
                ResetRowUsedFlagsInLogicBlocks(net);
            }

			for (int i = 0; i < SeqLength; i++)
			{
				int extraTestSteps = 0;
                bool failall = false;
				// On failure the top of the stack is the last constraint pushed before
				// SetGraySeqConstraints returned.
				if (!SetGraySeqConstraints(m_graySeq[i], constraints))
				{
                    failall = true;
                    RTLogicConstraint fail = constraints.Peek().Value;
                    if (failNode == null)
                    {
                        failNode = fail.Node;
                        failVal = fail.Value;
                    }
				}

				// Process link nets
				foreach (var net in m_linkNets)
				{
					int netIndex = m_linkNets.IndexOf(net);
					int netBit = 1 << netIndex;

					int logicTestStepsCnt = 0;

					// A failing value leaves the blocks' rows unmarked and contributes 0 steps.
					if (!failall)
					{
						// Process logic blocks
						int blockIndex = 0;

						int maxChainLength = 0;

						foreach (var block in net.LogicBlocks)
						{
							int unusedRowCount = block.UnusedAvailableRowCount();
							if (unusedRowCount > maxChainLength)
								maxChainLength = unusedRowCount;

							// Example: the fifth block (blockIndex 4) with 3 unused rows gives (4
							// / 2) * 2 + 2 = 6, so a chain of blocks can need more steps than any
							// single block has rows.
							if (blockIndex >= unusedRowCount && unusedRowCount > 1)
								maxChainLength = Math.Max(maxChainLength, (blockIndex / 2)*(unusedRowCount-1) + 2);

							blockIndex++;
							// Rows counted here are left out of UnusedAvailableRowCount for later
							// values.
							block.MarkAllAvailableRowsAsUsed();
						}

						logicTestStepsCnt += maxChainLength;
					}

					// Find the greatest number of test steps for this net
					if (logicTestStepsCnt > extraTestSteps && !failall)
						extraTestSteps = logicTestStepsCnt;
				}

				InnerStepCounts.Add(extraTestSteps);
				totalSteps += extraTestSteps;

				// Undo the constraints set by this gray sequence value
				while (constraints.Count > 0)
				{
					KeyValuePair<RTLogicBlock, RTLogicConstraint> pair = constraints.Pop();
					pair.Key.RemoveConstraint(pair.Value);
				}
                // Checked after the constraints are removed, so the blocks are left unconstrained
                // when the exception is thrown.
                if (totalSteps > MaxLinkedLogicTestSteps)
                    throw new ConnTestSetupException("linked logic too complex.");
            }

			return totalSteps;
        }

        private void ResetRowUsedFlagsInLogicBlocks(RTNet n)
        {
            foreach (var block in n.LogicBlocks)
            {
                block.ResetUsedRows();
            }
        }

        /// <summary>
        /// Collects the distinct nets reached by any node of any block on the link nets, which
        /// includes nets beyond the link nets themselves; the HashSets drop blocks and nets shared
        /// between entries.
        /// </summary>
        public List<RTNetBase> GetItemsToAllocateMemoryForLinkedLogicTests()
        {
            // Identify every RTNet contained in any logic block that may contribute constraints to the linked logic block tests
            HashSet<RTLogicBlock> lobs = new HashSet<RTLogicBlock>();
            foreach (var net in m_linkNets)
            {
                foreach (var block in net.LogicBlocks)
                {
                    lobs.Add(block);
                }
            }
            HashSet<RTNet> dependencyNets = new HashSet<RTNet>();
            foreach (var block in lobs)
            {
                foreach (var node in block.Nodes)
                {
                    dependencyNets.Add(node.RelevantNet);
                }
            }
            List<RTNetBase> res = new List<RTNetBase>();
            foreach (var net in dependencyNets)
            {
                res.Add(net);
            }
            return res;
        }

        /// <summary>
        /// Writes the drive values for every linked logic step and returns the number of steps
        /// used. It begins with startTestNo single steps, then writes InnerStepCounts[k] steps for
        /// each sequence value k. Needs DetermineLinkedTestCount to have filled InnerStepCounts.
        /// </summary>
        public int SetupLinkedLogicTests(int startTestNo)
		{
			// Length of the first link net's Standard Driven array; the steps from the last
			// written one up to this length are filled at the end.
			int numLinkNets = m_linkNets[0].ConnTest[CTMode.Standard].Driven.Length;

			// Put the constraints for this step in here
			Stack<KeyValuePair<RTLogicBlock, RTLogicConstraint>> constraints = new Stack<KeyValuePair<RTLogicBlock, RTLogicConstraint>>();
			int stepNo = 0;
			int curTestNo = 0;

            bool decrResulted = false;
			// Pre-req: All logic blocks have no rows used initially
			foreach (var net in m_linkNets)
			{
				ResetRowUsedFlagsInLogicBlocks(net);
			}

			for (int i = 0; i < startTestNo + SeqLength; i++)
			{
				if (i < startTestNo)
				{
					// Before startTestNo only one set of constraints is chosen: the first sequence
					// value, counting up from index 0, whose constraints can be set, with failed
					// attempts undone. Those constraints stay in place through all leading steps,
					// because the undo at the end of the loop waits until i + 1 reaches
					// startTestNo.
					if (!decrResulted)
					{
						while (!SetGraySeqConstraints(m_graySeq[curTestNo], constraints))
						{
							curTestNo++;
							// Undo the constraints set by this gray sequence value
							while (constraints.Count > 0)
							{
								KeyValuePair<RTLogicBlock, RTLogicConstraint> pair = constraints.Pop();
								pair.Key.RemoveConstraint(pair.Value);
							}
							if (curTestNo >= SeqLength)
								break;
						}
                        decrResulted = true;
                    }
                }
				else
				{
					// Only a value whose constraints were set re-enables setup. After a failure,
					// LinkLogicSetupDone stays true from the previous value, so nothing is
					// written, and with an inner count of 0 stepNo does not move.
					if (SetGraySeqConstraints(m_graySeq[i - startTestNo], constraints))
					{
						foreach (var net in m_linkNets)
						{
							foreach (var block in net.LogicBlocks)
							{
								block.LinkLogicSetupDone = false;
							}
						}
					}
				}

				// Process link nets
				foreach (var net in m_linkNets)
				{
                    int blockIndex = 0;

					// Process logic blocks - once before the start test, 'InnerStepCounts' times after that
					foreach (var block in net.LogicBlocks)
					{
						int steps;
						if (i < startTestNo)
							steps = 1;
						else
							steps = InnerStepCounts[i - startTestNo];
						int nthValidUnusedRow = 0;
						for (int j = 0; j < steps; j++)
						{
							if (!block.LinkLogicSetupDone)
							{
								// The first step picks a starting row from the block's position,
								// so neighbouring blocks start on different rows. Blocks with an
								// index below ConstrainedNumTTRows move to the next row on every
								// step; later blocks move every (1 + blockIndex /
								// ConstrainedNumTTRows) steps. For example, with 3 rows,
								// blockIndex 4 moves on every second step.
								if (j == 0)
								{
                                    nthValidUnusedRow = block.SetNthValidUnusedTTValue(blockIndex%block.ConstrainedNumTTRows);
								}
								else if (blockIndex < block.ConstrainedNumTTRows)
								{
									nthValidUnusedRow = block.WalkNextTTValue(nthValidUnusedRow, true, true);
								}
								else if (j % (1 + blockIndex / block.ConstrainedNumTTRows) == 0)
								{
									nthValidUnusedRow = block.WalkNextTTValue(nthValidUnusedRow, true, true);
								}
							}

							// Leading steps are written every time, even after setup, without
							// choosing a new row; later values write only while setting up.
							if (!block.LinkLogicSetupDone || i < startTestNo)
							{
								// Step j + stepNo is passed both as the array index and as the
								// test number that sets the polarity of OptionalDrive nodes.
								SetDrivenOnNodesInBlock(block, j + stepNo, j + stepNo, CTMode.Standard);

								block.MarkRowAsUsed(nthValidUnusedRow);
							}
						}
                        blockIndex++;
                        block.LinkLogicSetupDone = true; // Mark the block as done
					}
				}

				if (i < startTestNo)
					stepNo += 1;
				else
					stepNo += InnerStepCounts[i - startTestNo];

				// Constraints are kept through the leading steps and removed from the last leading
				// step onward.
				while (constraints.Count > 0 && i + 1 >= startTestNo)
				{
					KeyValuePair<RTLogicBlock, RTLogicConstraint> pair = constraints.Pop();
					pair.Key.RemoveConstraint(pair.Value);
				}
			}

			// Fill the remaining steps
			for (int i = stepNo; i < numLinkNets; i++)
			{
				foreach (RTNet net in m_linkNets)
				{
					foreach (RTLogicBlock rtLogicBlock in net.LogicBlocks)
					{
						SetDrivenOnNodesInBlock(rtLogicBlock, i, stepNo, CTMode.Standard);
					}
				}
			}

			return stepNo;
		}

		public int Size
		{
			get { return m_graySeq.Size; }
		}

		/// <summary>
		/// Number of values in the sequence, 2 to the power of Size; for example, Size 3 gives 8.
		/// </summary>
		public long SeqLength
		{
			get { return 1L << m_graySeq.Size; }
		}

		public System.Collections.ObjectModel.ReadOnlyCollection<RTNet> Links
		{
			get
			{
				return m_linkNets.AsReadOnly();
			}
		}


		public int this[int i]
		{
			get { return m_graySeq[i]; }
		}

		/// <summary>
		/// Builds one constraint per block on each link net, with value One when the net's bit in
		/// GrayValue is set; for example, GrayValue 5 (binary 101) sets nets 0 and 2 high. Each
		/// constraint is pushed before it is added, so after a false return the caller must still
		/// pop and remove everything that was pushed. A rejected constraint fails the call only if
		/// the block holds no matching constraint already.
		/// </summary>
		public bool SetGraySeqConstraints(int GrayValue, Stack<KeyValuePair<RTLogicBlock, RTLogicConstraint>> constraints)
		{
			// Process link nets
			foreach (var net in m_linkNets)
			{
				int netIndex = m_linkNets.IndexOf(net);
				int netBit = 1 << netIndex;
				bool hasOutputDriver = false;

				// Process logic blocks
				foreach (var block in net.LogicBlocks)
				{
					RTLogicBlockNode node = block.GetRTNode(net);
					RTLogicConstraint rc = new RTLogicConstraint(node,
						((GrayValue & netBit) == 0) ? DriveValue.Zero : DriveValue.One,
						false, false, new FileLocation());

					// Push our setting onto the stack, so we know what we need to clear for next time
					constraints.Push(new KeyValuePair<RTLogicBlock, RTLogicConstraint>(block, rc));

					if (!block.AddConstraint(rc, true))
					{
						if (!block.ContainsNonPowGndConstraint(rc) && !block.ContainsPwrGndConstraint(rc))
							return false;
					}

					if (node.IsOutputCapable)
						hasOutputDriver = true;
				}

				// A net with no output-capable node among its blocks and no driving pin depends on
				// its float setting: no pull fails outright, a pull-up fails when its bit is 1 and
				// a pull-down fails when its bit is 0.
				if (!hasOutputDriver)
				{
					if (net.NetDrivers.Count == 0 || net.NetDrivers[0].Pin == null)
					{
						// Floating net (No driving pin/declared driver)
						if (net.Float == FloatValue.PullUp && (GrayValue & netBit) != 0)
							return false;
						if (net.Float == FloatValue.PullDown && (GrayValue & netBit) == 0)
							return false;

						if (net.Float == FloatValue.None) // Can't chain off a floating net
							return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Writes one step of Driven and LinkLogicDriven for every node in a block, taken from the
		/// block's current truth-table states. curTestNo only sets the polarity of unconstrained
		/// optional drives: odd gives Up, even gives Down.
		/// </summary>
		public static void SetDrivenOnNodesInBlock(RTLogicBlock b, int stepNo, int curTestNo, CTMode mode)
		{
			bool forwardFound = false;
			foreach (RTLogicBlockNode node in b.Nodes)
			{
				TTPinVal nodeState = b.CurrentNodeStates[node.NodeIndex];
				CTNetInfo ctNetInfo = node.RelevantNet.ConnTest[mode];
				if (ctNetInfo == null)
					throw new ConnTestSetupException("Datastructure initialisation problem on net {0}", node.RelevantNet);

				// An optional node on a net with a default driver takes its constrained value
				// instead, when that value is One or Zero.
				if (nodeState == TTPinVal.OptionalDrive
					&& ctNetInfo.DefaultDriver != null)
				{
					DriveValue nodeVal = b.GetNodeConstrainedValue(node, mode, curTestNo);
					if (nodeVal == DriveValue.One)
						nodeState = TTPinVal.DDriveHigh;
					if (nodeVal == DriveValue.Zero)
						nodeState = TTPinVal.DDriveLow;
				}

				switch (nodeState)
				{
					case TTPinVal.DDriveLow:
					case TTPinVal.DDriveHigh:
                        if (node.RelevantNet.IsLogicNet
                            || node.RelevantNet.ConstantValue == DriveValue.Undefined)
						{
							forwardFound = true;
						}
                        // need to track forwards to logic blocks 
                        if (ctNetInfo.LinkLogicDriven == null || ctNetInfo.LinkLogicDriven[stepNo] != CTNetDrive.LinkLogicShort)
                        {
                            ctNetInfo.Driven[stepNo] = (nodeState == TTPinVal.DDriveHigh) ? CTNetDrive.Up : CTNetDrive.Down;
                        }
						break;

					case TTPinVal.NotProductDrive:
						ctNetInfo.Driven[stepNo] = CTNetDrive.Disabled;
						if (mode == CTMode.Standard)
						{
							ctNetInfo.LinkLogicDriven[stepNo] = CTNetDrive.Down;
						}
						break;

					case TTPinVal.ProductDrive:
						ctNetInfo.Driven[stepNo] = CTNetDrive.Disabled;
						if (mode == CTMode.Standard)
						{
							ctNetInfo.LinkLogicDriven[stepNo] = CTNetDrive.Up;
						}
						break;
					case TTPinVal.NoDrive:
						ctNetInfo.Driven[stepNo] = CTNetDrive.Disabled;
						if (mode == CTMode.Standard)
						{
							ctNetInfo.LinkLogicDriven[stepNo] = CTNetDrive.Disabled;
						}
						break;
					case TTPinVal.OptionalDrive:

						// need to track forwards to logic blocks
						if (ctNetInfo.LinkLogicDriven == null || ctNetInfo.LinkLogicDriven[stepNo] != CTNetDrive.LinkLogicShort)
						{
							// Optional drive on a pulled logic net drives against the pull, and on
							// a power or ground net against the rail, so these cases are not
							// marked as forwarded.
							if (node.RelevantNet.IsLogicNet && node.RelevantNet.Float != FloatValue.None)
							{
								// Pulled up/down net is adjacent to chain, so chain driver replaces pull-up/down
								if (node.RelevantNet.Float == FloatValue.PullUp)
									ctNetInfo.Driven[stepNo] = CTNetDrive.Down;
								else if (node.RelevantNet.Float == FloatValue.PullDown)
									ctNetInfo.Driven[stepNo] = CTNetDrive.Up;
							}
							else if (node.RelevantNet.IsPowerGround)
							{
								if (node.RelevantNet.Category == NetCategory.Power)
									ctNetInfo.Driven[stepNo] = CTNetDrive.Down;
								else
									ctNetInfo.Driven[stepNo] = CTNetDrive.Up;
							}
							else
							{
								if ((curTestNo & 1) != 0)
									ctNetInfo.Driven[stepNo] = CTNetDrive.Up;
								else
									ctNetInfo.Driven[stepNo] = CTNetDrive.Down;

                                if (node.RelevantNet.IsLogicNet
                                    || node.RelevantNet.ConstantValue == DriveValue.Undefined)
								{
									forwardFound =true;
								}
							}
						}
						break;

					default:
						throw new ConnTestSetupException("Trying to set unexpected value on net {0}", node.RelevantNet);
				}
			}

			// A forwarded value was found: disable the output capable nodes that may drive the link, and the logic input nets
			if (forwardFound && mode == CTMode.Standard)
			{
				foreach (RTLogicBlockNode node in b.Nodes)
				{
					if (node.IsOutputCapable)
					{
                        if (b.ValuePossible(node, TTPinVal.ProductDrive) ||
                            b.ValuePossible(node, TTPinVal.NotProductDrive))
                        {
                            CTNetInfo info = node.RelevantNet.ConnTest[CTMode.Standard];
                            info.Driven[stepNo] = CTNetDrive.Disabled;
                            info.LinkLogicDriven[stepNo] = CTNetDrive.LinkLogicShort;
                        }
					}
					else if (node.RelevantNet.IsLogicNet)
					{
						node.RelevantNet.ConnTest[CTMode.Standard].Driven[stepNo] = CTNetDrive.Disabled;
					}
				}
			}
		}

        /// <summary>
        /// Formats the sequence value at stepNo as one binary digit per link net, highest net
        /// first; for example, 3 links and value 6 give 110.
        /// </summary>
        internal string BinValueString(int stepNo)
        {
            StringBuilder builder = new StringBuilder();
            for (int n = Links.Count - 1; n >= 0; n--)
            {
                if ((this[stepNo] & (1 << n)) > 0)
                {
                    builder.Append('1');
                }
                else
                {
                    builder.Append('0');
                }
            }
            return builder.ToString();
        }

    }
}
