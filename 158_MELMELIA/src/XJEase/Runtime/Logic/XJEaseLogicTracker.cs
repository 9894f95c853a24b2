using System.Collections.Generic;
using MELMELIA.Runtime.Circuit;
using MELMELIA.Runtime.Output;

namespace MELMELIA.XJEase.Runtime.Logic
{
	/// <summary>
	/// Finds constraints which best fit the available choices
	/// </summary>
	internal class XJEaseLogicTracker
	{
		/// <summary>
		/// Limit on consecutive failed attempts since the last valid candidate. Once exceeded,
		/// FindState throws.
		/// </summary>
		private const int MaxLogicSolutionAttempts = 10000;

		// The internal data shows for every block the total number of truth table rows that could be chosen in a state permutation
		// This total number is referred to as 'nStates', note the lower case 'n'
		private readonly int[] m_nStates;

		// Each assigned array value stores the index of a state configuration
		// For example if the [N] element was set to '2', block N would use it's third truth table row on this iteration of states.
		// Treat the element index [N] as a co-ordinate within an N-tuple space.
		public int[] CurrentState { get; set; }

		// Counts the states each block has stepped through
		private readonly int[] m_blockStateCounter;

		private readonly Dictionary<RTLogicBlock, BlockUpdateType> m_fullBlockData;
		private readonly Dictionary<RTLogicBlock, BlockUpdateType> m_coreBlockData;
		private readonly List<RTLogicBlock> m_blocks = new List<RTLogicBlock>();
		private readonly List<RTLogicBlock> m_coreBlocks = new List<RTLogicBlock>();

		private readonly TargetSetStatements m_busses;
		private readonly IOutputHandler m_output;

		private readonly RuntimeBus m_bus;
		private readonly HashSet<RTNet> m_busNets;
		private readonly bool m_isReading;

		// indicates whether the next MoveNextStateAndApplyConstraints() call has to set up the first state of every block.
		private bool m_firstBlockSet;

		// overallStateNo is the number of the overall N-tuple state currently held, counting from zero.
		// After calling Initialise() the tracker will hold the state space of overallStateNo=0.
		private int m_overallStateNo;

		// attemptsMade counts the failed attempts made since a valid candidate was last found
		private int m_attemptsMade;

		/// <summary>
		/// Blocks are indexed in the order of allBlocksToUpdate.Keys. That order sets each block's
		/// depth in the search, with block 0 outermost.
		/// </summary>
		public XJEaseLogicTracker(Dictionary<RTLogicBlock, BlockUpdateType> allBlocksToUpdate, Dictionary<RTLogicBlock, BlockUpdateType> coreBlocks, TargetSetStatements busses, IOutputHandler output,
			bool isReading, RuntimeBus bus, HashSet<RTNet> busNets)
		{
			m_busses = busses;
			m_output = output;
			m_fullBlockData = allBlocksToUpdate;
			m_blocks.AddRange(allBlocksToUpdate.Keys);
			m_coreBlockData = coreBlocks;
			m_coreBlocks.AddRange(coreBlocks.Keys);

			// These arrays run parallel to m_blocks: element i belongs to block i.
			m_nStates = new int[m_blocks.Count];
			CurrentState = new int[m_blocks.Count];
			m_blockStateCounter = new int[m_blocks.Count];
			m_overallStateNo = 0;
			m_isReading = isReading;
			m_bus = bus;
			m_busNets = busNets;
			Initialise();
		}

		/// <summary>
		/// Sequences through possible N-tuple constraint states, which will always be the same ordered set given the same logic and H/W configuration.
		/// If <c>overallNo</c> lies before the state currently held, the sequence is started again from the empty network state.
		/// Passing in <c>overallNo=0</c> after calling Initialise() will return the empty network state.
		/// </summary>
		/// <param name="overallNo">Flat list index to locate a state already visited by this tracker.</param>
		/// <param name="backoutData">Used to record the constaints applied to each block in case we need to backout a constraint.</param>
		/// <param name="numberOfBackouts">Total number of backouts made in finding the state</param>
		/// <returns>true if a state is found, false if the configuration is unsolvable</returns>
		public bool FindState(int overallNo, LogicBackoutData backoutData, out int numberOfBackouts)
		{
			numberOfBackouts = 0;

			// The search only moves forward. Asking for an earlier state restarts from state 0 and
			// replays, so asking for 5 while holding 7 re-runs five iterations.
			if (overallNo < m_overallStateNo)
			{
				m_overallStateNo = 0;
				Initialise();
			}

			// Each pass advances one state. Moving from state 2 to state 5 takes three passes.
			while (m_overallStateNo < overallNo)
			{
				const int Depth = 0;
				bool foundValidCandidate = IterateState(Depth, backoutData, ref numberOfBackouts);

				// IterateState stops once the limit is passed, so an exhausted search throws here
				// instead of returning false.
				if (m_attemptsMade > MaxLogicSolutionAttempts)
					throw new XJEaseRuntimeException(
						"Taking too long to find a solution for logic state.\n" +
						"You may be able to help XJEase find a solution by explicitly using SET on pins on or around the logic.\n");

				if (!foundValidCandidate)
					return false;

				m_overallStateNo++;

				//remove one layer of the constraints, so that the next invocation will iterate the final layer again
				//if we have backed out all the way to the first layer, there is no next invocation
				if (m_overallStateNo < overallNo)
					BackoutConstraints(backoutData);
			}

			return true;
		}

		public void BackoutConstraints(LogicBackoutData backoutData)
		{
			foreach (KeyValuePair<RTLogicBlock, RTLogicConstraint> kvp in backoutData.UncommittedBlockConstraints)
				kvp.Key.RemoveConstraint(kvp.Value);

			backoutData.DiscardUncommittedData();
		}

		public void Initialise()
		{
			for (int i = 0; i < m_blocks.Count; i++)
			{
				// nStates is captured from ConstrainedNumTTRows at this point. Later constraint
				// changes do not update it until Initialise runs again.
				m_nStates[i] = m_blocks[i].ConstrainedNumTTRows;
				m_blockStateCounter[i] = 0;
				m_overallStateNo = 0;
				CurrentState[i] = 0;
				m_firstBlockSet = true;
			}
		}

		private bool IterateState(int depth, LogicBackoutData backoutData, ref int numberOfBackouts)
		{
			// foundValidCandidate - have we found candidate constraints that don't include a constraint that we have found previously to produce unsolvable logic?
			// so we need to keep moving onto the next block up until we find one that is able to move on to a new state
			bool foundValidCandidate = false;
			// Deeper blocks are tried first under this block's current row. This block moves on
			// only when they cannot give a valid candidate, much like the digits of a counter.
			while (!foundValidCandidate && CurrentState[depth] < m_nStates[depth])
			{
				// Constraints added at this level are collected separately. They can then be
				// backed out alone if the deeper search fails, or merged into the caller's data if
				// it succeeds.
				var ourBackoutData = new LogicBackoutData();
				if (CurrentState.Length > depth + 1)
				{
					foundValidCandidate = IterateState(depth + 1, ourBackoutData, ref numberOfBackouts);

					if (!foundValidCandidate)
					{
						// The deeper blocks could not generate a valid state for this block's current constraints.
						// So we reset the deeper nest, and stay at the same level to try to generate
						// a new valid next state with this block.
						CurrentState[depth + 1] = 0;
						m_blockStateCounter[depth + 1] = 0;
						BackoutConstraints(ourBackoutData);
					}
					else
					{
						// The deeper blocks found a valid state, so keep their constraints
						backoutData.Merge(ourBackoutData);
					}
				}

				if (!foundValidCandidate)
				{
					// At the last row of a block with more than one row, the block is reset to 0
					// and this level gives up, so the caller moves its own block on. A block with
					// one row never takes this path.
					if (CurrentState[depth] == m_nStates[depth] - 1 && m_nStates[depth] > 1)
					{
						CurrentState[depth] = 0; // zero the constraints for THIS BLOCK
						break;
					}

					// No working constraints were found below this block, so move this block on to its next state.
					CurrentState[depth]++;
					foundValidCandidate = MoveNextStateAndApplyConstraints(depth, ourBackoutData);
					if (foundValidCandidate)
					{
						backoutData.Merge(ourBackoutData);
						// Failed attempts count toward the backouts only once a valid candidate is
						// found. The count then restarts.
						numberOfBackouts += m_attemptsMade;
						m_attemptsMade = 0;
					}
					else
					{
						// The latest failure message is passed up so the caller can report why no
						// state was found.
						backoutData.ErrorMessage = ourBackoutData.ErrorMessage;

						BackoutConstraints(ourBackoutData);
						m_attemptsMade++;
						if (m_attemptsMade > MaxLogicSolutionAttempts)
							// No valid state is actually going to be found on this pass.
							// foundValidCandidate is false and we allow the while loop to exit.
							// We will return false
							break;
					}
				}
			}

			return foundValidCandidate;
		}

		/// <summary>
		/// Advance the trackers internal representation of the system state, one at a time, and one truth table row at a time.
		/// On the first call the default state of every block is chosen instead.
		/// </summary>
		private bool MoveNextStateAndApplyConstraints(int blockIndex, LogicBackoutData backoutData)
		{
			// On the first call, set up the default state of every block
			if (m_firstBlockSet)
			{
				bool foundAllGoodStates = true;
				// The loop does not stop at the first failure. Every block gets its default state
				// and constraint adjustment, and a later failure's message replaces an earlier
				// one.
				foreach (var block in m_blocks)
				{
					if (block.ConstrainedNumTTRows > 0)
					{
						m_busses.ChooseDefaultState(m_bus, block, m_fullBlockData[block].Bits, m_isReading);
					}
					else
					{
						// A block with no usable rows is asked to free some before it is declared
						// unsolvable.
						block.TryToMakeRowsAvailable();
						if (block.ConstrainedNumTTRows > 0)
							m_busses.ChooseDefaultState(m_bus, block, m_fullBlockData[block].Bits, m_isReading);
						else
						{
							backoutData.ErrorMessage = m_busses.GenerateNoValidStateErrorText(m_bus, block, m_fullBlockData[block].Bits, m_isReading);
							foundAllGoodStates = false;
						}
					}

					if (!m_busses.AdjustConstraintsForBlockChange(block, m_coreBlocks, m_fullBlockData, m_bus, m_busNets, m_isReading, backoutData))
						foundAllGoodStates = false;
				}

				// The first call counts as one step for the block that triggered it, whatever its
				// index.
				m_blockStateCounter[blockIndex]++;
				m_firstBlockSet = false;
				return foundAllGoodStates;
			}

			var thisBlock = m_blocks[blockIndex];
			int initialIndex = thisBlock.CurrentlySelectedRowIndex;
			// A block steps at most ConstrainedNumTTRows times per pass. This bounds the walk even
			// if the preference order would cycle.
			if (m_blockStateCounter[blockIndex] >= thisBlock.ConstrainedNumTTRows)
				return false;

			thisBlock.WalkNextTTValueInPreferenceOrder(initialIndex);
			if (thisBlock.CurrentlySelectedRowIndex == initialIndex)
				// It didn't change so we are at the last truth table row
				return false;

			m_blockStateCounter[blockIndex]++;
			return m_busses.AdjustConstraintsForBlockChange(thisBlock, m_coreBlocks, m_fullBlockData, m_bus, m_busNets, m_isReading, backoutData);
		}
	}
}
