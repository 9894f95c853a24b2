/*
 * Works out which faults on a logic block's nets and pins can be detected when the test device
 * reaches a net only through the block's logic, using XJEase drive states to decide.
 * AnalyseLogicBlock drives the run. InitialSetup gathers the nodes with device stuck-high,
 * stuck-low, opens and shorts cover, and from all possible drive states finds the ways each node
 * can be read or driven through logic. AssignCoverageValidity then widens what each existing
 * provider may validly cover. Stucks, shorts and opens passes force a node or pin to a fault value
 * and, where the result pins the fault down, add ConditionalTestCoverProviders whose enabling
 * depends on the covers of existing providers. Stucks and shorts providers are gathered per net
 * and applied to pins at the end, while the opens providers built here are attached straight to
 * pins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.NetClasses.TestCoverage;
using MELMELIA.TestCoverage.AccessLayer;
using MELMELIA.TestCoverage.Extensions;

namespace MELMELIA.TestCoverage
{
	/// <summary>
	///     A <see cref="LogicBlockTestCoverageAnalyser" /> which uses x-jease guidance from profile data source to determine control
	///     states for logic elements.
	/// </summary>
	class XJEaseLogicBlockTestCoverageAnalyser : LogicBlockTestCoverageAnalyser
	{
		/// <summary>
		/// Built in the constructor from the profile query and the shared preferred driver/input
		/// query. It propagates XJEase in the profile along each net-category node that has pin
		/// driver or reader providers.
		/// </summary>
		readonly NonLogicXJEasePropagator		m_nonLogicXJEasePropagator;
		/// <summary>
		/// Answers which pin is the default driver or reader of a node. The provider cache and the
		/// opens pass through connectors both rely on it.
		/// </summary>
		readonly QueryNodeDefaultDriverOrInput	m_queryDefaultDriverOrInput;
		/// <summary>
		/// Per-node lookup of the providers on a node's net and of whether a provider touches the
		/// node's pin or block as driver or reader; nearly every decision in this class goes
		/// through it.
		/// </summary>
		readonly LogicNodeTestCoverProviderCache	m_nodeNetProviders;
		
		/// <summary>
		/// Stucks and shorts providers collected per net during one analysis. It is recreated on
		/// each AnalyseLogicBlock call before the stucks pass and handed to ApplyNetCoverToPins at
		/// the end.
		/// </summary>
		MultiValueDictionary<NCNetBase, ITestCoverProvider> m_netCoversToApply;

		public XJEaseLogicBlockTestCoverageAnalyser(
			NCLogicBlock lb,
			IQueryJtagProfile queryProfile,
			string profile,
			FaultyLogicCache faultyLogicCache,
			NetOpensCoverageFinder opensCoverageFinder,
			DirectAccessFinder directAccessFinder,
			AlwaysDrivenJtagOrExternalCache drivenJtagOrExternalCache)
			: base(lb, queryProfile, profile, faultyLogicCache, opensCoverageFinder, directAccessFinder, drivenJtagOrExternalCache)
		{
			// One instance is shared by the propagator and the default driver/input query, so both
			// resolve drivers and inputs through the same direct access finder.
			var queryPreferredDriverAndInput = new QueryPreferredDriverAndInput(directAccessFinder);

			m_nonLogicXJEasePropagator = new NonLogicXJEasePropagator(queryProfile, queryPreferredDriverAndInput, directAccessFinder, m_netOpensCoverageFinder);
			m_queryDefaultDriverOrInput = new QueryNodeDefaultDriverOrInput(queryPreferredDriverAndInput, m_logicBlock.UnderlyingBlock, profile);
			// Takes m_queryDefaultDriverOrInput, so it must be built after that field.
			m_nodeNetProviders = new LogicNodeTestCoverProviderCache(m_queryDefaultDriverOrInput, m_logicBlock.UnderlyingBlock, profile);
		}

		public override void AnalyseLogicBlock() => AnalyseLogicBlock(CancellationToken.None);

		public override void AnalyseLogicBlock(CancellationToken token)
		{
			// Runs its work only once per instance. Later calls reuse the node lists, drive states
			// and the m_canAnalyse verdict it cached.
			InitialSetup();

			// False when no node has any device stuck, opens or shorts cover, or when the block
			// yields no XJEase drive states; nothing is then written.
			if (!m_canAnalyse)
				return;

			// Needs the reading and driving tables and m_canBeDrivenHighOrLow filled by
			// InitialSetup, because FindValidCover consults them.
			AssignCoverageValidity();

			// Only nets of category Net with at least one provider where the node's pin drives or
			// reads get XJEase propagated. The always-true filters count every such provider.
			foreach (ILogicBlockNode node in m_logicBlock.Nodes)
				if (node.LogicBlockRelevantNet.Category == NetCategory.Net)
					if (m_nodeNetProviders.GetProvidersWherePinIsDriver(node, _ => true).Count > 0 || m_nodeNetProviders.GetProvidersWherePinIsReader(node, _ => true).Count > 0)
						m_nonLogicXJEasePropagator.PropagateXJEaseInProfile(node.LogicBlockRelevantNet, m_profile, token);

			// A fresh dictionary each call, so providers gathered in an earlier call are not
			// passed to ApplyNetCoverToPins again.
			m_netCoversToApply = new MultiValueDictionary<NCNetBase, ITestCoverProvider>();

			PropagateStucksCoverage();

			// Cancellation is checked between passes. The stucks and shorts passes do not take the
			// token, so a cancel waits for the current pass to end.
			token.ThrowIfCancellationRequested();

			PropagateShortsCoverage();

			token.ThrowIfCancellationRequested();

			PropagateOpensCoverage(token);

			// Reached only when no cancellation was thrown at the earlier checks, so a cancelled
			// run leaves the gathered stucks and shorts providers unapplied.
			m_logicBlock.UnderlyingBlock.ApplyNetCoverToPins(m_netCoversToApply);
		}

		/// <summary>
		/// m_initialSetupCalled guards InitialSetup. m_canAnalyse starts true, but InitialSetup
		/// clears it and restores it only once both cover and drive states are found.
		/// </summary>
		bool m_initialSetupCalled;
		bool m_canAnalyse = true;

		/// <summary>
		/// Nodes the test device covers for each fault kind, filled once by InitialSetup; a node
		/// may appear in several lists.
		/// </summary>
		readonly List<ILogicBlockNode> m_nodesWithStuckHighCoverFromTestDevice = new List<ILogicBlockNode>();
		readonly List<ILogicBlockNode> m_nodesWithStuckLowCoverFromTestDevice = new List<ILogicBlockNode>();
		readonly List<ILogicBlockNode> m_nodesWithOpensCoverFromTestDevice = new List<ILogicBlockNode>();
		readonly List<ILogicBlockNode> m_nodesWithShortsCoverFromTestDevice = new List<ILogicBlockNode>();

		/// <summary>
		/// Every XJEase drive state of the block; the reading and driving tables below hold subsets
		/// of it.
		/// </summary>
		readonly List<DriveState> m_allDriveStates = new List<DriveState>();
		/// <summary>
		/// For each node with device stuck or shorts cover that can be read through logic, this
		/// holds the drive states that read it, the node where the value is observed, and the
		/// expected read flag. Nodes with no way of being read are left out, so each stored list is
		/// non-empty.
		/// </summary>
		readonly Dictionary<ILogicBlockNode, List<(DriveState driveState, ILogicBlockNode terminatingNode, bool isReading)>> m_waysOfReadingNodes = new Dictionary<ILogicBlockNode, List<(DriveState, ILogicBlockNode, bool)>>();
		/// <summary>
		/// Maps stuck-low covered nodes to the drive states that make them HIGH through logic,
		/// skipping states that drive their net outside the logic. The next table does the same for
		/// stuck-high nodes and LOW.
		/// </summary>
		readonly Dictionary<ILogicBlockNode, List<DriveState>> m_waysOfDrivingTestDeviceNodesHigh = new Dictionary<ILogicBlockNode, List<DriveState>>();
		readonly Dictionary<ILogicBlockNode, List<DriveState>> m_waysOfDrivingTestDeviceNodesLow = new Dictionary<ILogicBlockNode, List<DriveState>>();
		/// <summary>
		/// Filled as a side effect of GetWaysOfDrivingNodeWithValue. A node enters when any drive
		/// state gives it the requested value, even a state later rejected for driving its net
		/// outside the logic.
		/// </summary>
		readonly HashSet<ILogicBlockNode> m_canBeDrivenHighOrLow = new HashSet<ILogicBlockNode>();

		/// <summary>
		/// Views over the tables; the Intersect chains below are re-evaluated on every enumeration.
		/// </summary>
		IEnumerable<ILogicBlockNode> TestDeviceNodesReadThroughLogic => m_waysOfReadingNodes.Keys;
		/// <summary>
		/// Readable nodes that the device covers for both stuck-high and stuck-low.
		/// </summary>
		IEnumerable<ILogicBlockNode> TestDeviceNodesReadThroughLogicWhileTakingBothValues => TestDeviceNodesReadThroughLogic.Intersect(m_nodesWithStuckHighCoverFromTestDevice).Intersect(m_nodesWithStuckLowCoverFromTestDevice);
		IEnumerable<ILogicBlockNode> TestDeviceNodesDrivenHighThroughLogic => m_waysOfDrivingTestDeviceNodesHigh.Keys;
		IEnumerable<ILogicBlockNode> TestDeviceNodesDrivenLowThroughLogic => m_waysOfDrivingTestDeviceNodesLow.Keys;
		/// <summary>
		/// Nodes present in both driving tables: covered for both stuck values, with logic able to
		/// give them HIGH and also LOW.
		/// </summary>
		IEnumerable<ILogicBlockNode> TestDeviceNodesDrivenToBothValuesThroughLogic => m_waysOfDrivingTestDeviceNodesHigh.Keys.Intersect(m_waysOfDrivingTestDeviceNodesLow.Keys);

		void InitialSetup()
		{
			if (m_initialSetupCalled)
				return;
			m_initialSetupCalled = true;
			// Pessimistic default: every early return below leaves analysis disabled.
			m_canAnalyse = false;

			m_nodesWithStuckHighCoverFromTestDevice.AddRange(GetNodesWithCoverageFromTestDevice(NcTestCoverage.StuckHigh));
			m_nodesWithStuckLowCoverFromTestDevice.AddRange(GetNodesWithCoverageFromTestDevice(NcTestCoverage.StuckLow));
			m_nodesWithOpensCoverFromTestDevice.AddRange(GetNodesWithCoverageFromTestDevice(NcTestCoverage.XJEaseOpen));
			m_nodesWithShortsCoverFromTestDevice.AddRange(GetNodesWithCoverageFromTestDevice(NcTestCoverage.XJEaseShort));

			// With no device cover at all there is nothing to propagate, and the drive state query
			// is skipped.
			if (m_nodesWithStuckHighCoverFromTestDevice.Count == 0 && m_nodesWithStuckLowCoverFromTestDevice.Count == 0 && m_nodesWithShortsCoverFromTestDevice.Count == 0 && m_nodesWithOpensCoverFromTestDevice.Count == 0)
				return;

			// The XJEase DriveStates should have been cached by XJEaseCoverProviderWriter so this should be fast
			m_allDriveStates.AddRange(m_logicBlock.GetPossibleXJEaseDriveStates(_ => true));
			// A block without XJEase drive states cannot read or drive any node through logic.
			if (m_allDriveStates.Count == 0)
				return;

			// Opens-only nodes get no reading entry. Union also drops a node repeated across
			// lists, so each node is queried once.
			foreach (ILogicBlockNode faultNode in m_nodesWithStuckHighCoverFromTestDevice.Union(m_nodesWithStuckLowCoverFromTestDevice).Union(m_nodesWithShortsCoverFromTestDevice))
			{
				var waysOfReadingThisNode = m_logicBlock.GetWaysOfReadingNode(m_allDriveStates, faultNode).ToList();
				if (waysOfReadingThisNode.Count > 0)
					m_waysOfReadingNodes[faultNode] = waysOfReadingThisNode;
			}

			// Stuck-low nodes are paired with ways to drive them HIGH, and stuck-high nodes with
			// ways to drive them LOW. A node covered for both lands in both tables when logic
			// gives both values.
			foreach (ILogicBlockNode node in m_nodesWithStuckLowCoverFromTestDevice)
			{
				var ways = GetWaysOfDrivingNodeWithValue(node, TTPinVal.HIGH).ToList();
				if (ways.Count > 0)
					m_waysOfDrivingTestDeviceNodesHigh[node] = ways;
			}

			foreach (ILogicBlockNode node in m_nodesWithStuckHighCoverFromTestDevice)
			{
				var ways = GetWaysOfDrivingNodeWithValue(node, TTPinVal.LOW).ToList();
				if (ways.Count > 0)
					m_waysOfDrivingTestDeviceNodesLow[node] = ways;
			}

			// Reached only with device cover and at least one drive state, even if every reading
			// and driving table stayed empty.
			m_canAnalyse = true;
		}

		private IEnumerable<ILogicBlockNode> GetNodesWithCoverageFromTestDevice(NcTestCoverage coverage)
		{
			return m_nodeNetProviders.GetNodesWithTestCoverageFromDevice(coverage);
		}

		/// <summary>
		/// Only widens each provider's LogicValidity. For every node whose net carries any cover,
		/// each provider on that net gets FindValidCover ORed into the entries for its covered pins
		/// on the node's supernet.
		/// </summary>
		private void AssignCoverageValidity()
		{
			foreach (ILogicBlockNode node in m_logicBlock.Nodes)
			{
				if (m_nodeNetProviders.GetTotalCoverageOnNodeNet(node) != NcTestCoverage.None)
				{
					IEnumerable<ITestCoverProvider> providersOfNode = m_nodeNetProviders.GetProvidersFromNodeNet(node, _ => true);

					foreach (ITestCoverProvider provider in providersOfNode)
					{
						NcTestCoverage cover = FindValidCover(node, provider);

						foreach (NCPin pin in provider.PinsCovered.Where(p => p.LogicBlockRelevantNet.SuperNet == node.LogicBlockRelevantNet.SuperNet))
						{
							// Only pins already present in LogicValidity are updated, so no
							// entries are added. A pin reached through several nodes accumulates
							// the union of their covers.
							if (provider.LogicValidity.ContainsKey(pin))
								provider.LogicValidity[pin] |= cover;
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds the cover a provider may validly give for a node from the provider's role.
		/// Reading the pin of a readable node, or driving the pin of a node that can be driven to a
		/// value, returns All at once; block-level roles add specific faults. Example: a readable
		/// node covered for both stucks, whose provider reads the block and drives nothing, yields
		/// TestDevice | StuckLow | StuckHigh | XJEaseOpen.
		/// </summary>
		private NcTestCoverage FindValidCover(ILogicBlockNode node, ITestCoverProvider provider)
		{
			// TestDevice is the floor and is returned even when no role below applies.
			NcTestCoverage validCover = NcTestCoverage.TestDevice;

			if (m_waysOfReadingNodes.ContainsKey(node))
			{
				if (m_nodeNetProviders.ProviderHasPinAsReader(node, provider))
					return NcTestCoverage.All;

				if (m_nodeNetProviders.ProviderHasBlockAsReader(node, provider))
				{
					validCover |= (NcTestCoverage.StuckLow | NcTestCoverage.StuckHigh);

					// Opens are added only when the device covers the node for both stuck values.
					if (m_nodesWithStuckHighCoverFromTestDevice.Contains(node) && m_nodesWithStuckLowCoverFromTestDevice.Contains(node))
						validCover |= NcTestCoverage.XJEaseOpen;
				}
			}

			// Shorts need device shorts cover on the node plus any read or write path: a readable
			// or writeable net, or the provider reading or driving the block.
			if (m_nodesWithShortsCoverFromTestDevice.Contains(node) && TestDeviceNodeHasReadOrWriteAccess(node, provider))
				validCover |= NcTestCoverage.XJEaseShort;

			// Block-driver roles are checked only when the provider does not drive the node's pin.
			// A pin driver on a node outside m_canBeDrivenHighOrLow adds nothing.
			if (m_nodeNetProviders.ProviderHasPinAsDriver(node, provider))
			{
				if (m_canBeDrivenHighOrLow.Contains(node))
					return NcTestCoverage.All;
			}
			else if (m_nodeNetProviders.ProviderHasBlockAsDriver(node, provider))
			{
				// Driving HIGH through logic validates stuck-low and opens, and driving LOW
				// validates stuck-high and opens.
				if (m_waysOfDrivingTestDeviceNodesHigh.ContainsKey(node))
					validCover |= (NcTestCoverage.StuckLow | NcTestCoverage.XJEaseOpen);

				if (m_waysOfDrivingTestDeviceNodesLow.ContainsKey(node))
					validCover |= (NcTestCoverage.StuckHigh | NcTestCoverage.XJEaseOpen);
			}

			return validCover;
		}

		bool TestDeviceNodeHasReadOrWriteAccess(ILogicBlockNode node, ITestCoverProvider provider)
		{
			// The checks short-circuit in this order, so the provider queries run only when the
			// net itself is neither readable nor writeable.
			return IsNetReadable(node.LogicBlockRelevantNet) || m_logicBlock.IsNetWriteable(node.LogicBlockRelevantNet) || m_nodeNetProviders.ProviderHasBlockAsDriver(node, provider) || m_nodeNetProviders.ProviderHasBlockAsReader(node, provider);
		}

		/// <summary>
		/// Pairs each node in the HIGH-driving table with STUCK_HIGH and each node in the
		/// LOW-driving table with STUCK_LOW; a node in both tables is yielded twice.
		/// </summary>
		IEnumerable<(ILogicBlockNode node, TTPinVal value)> TestDeviceNodesPotentiallyDrivenToOnlyOneValueThroughLogic
		{
			get
			{
				foreach (ILogicBlockNode nodeToDrive in m_waysOfDrivingTestDeviceNodesHigh.Keys)
					yield return (nodeToDrive, TTPinVal.STUCK_HIGH);
				foreach (ILogicBlockNode nodeToDrive in m_waysOfDrivingTestDeviceNodesLow.Keys)
					yield return (nodeToDrive, TTPinVal.STUCK_LOW);
			}
		}

		/// <summary>
		/// Same pairing, limited to nodes with device opens cover. The stucks pass uses the paired
		/// value as the value the node must be driven to.
		/// </summary>
		IEnumerable<(ILogicBlockNode node, TTPinVal value)> TestDeviceNodesWithOpensPotentiallyDrivenToOnlyOneValueThroughLogic
		{
			get
			{
				foreach (ILogicBlockNode nodeToDrive in m_waysOfDrivingTestDeviceNodesHigh.Keys.Intersect(m_nodesWithOpensCoverFromTestDevice))
					yield return (nodeToDrive, TTPinVal.STUCK_HIGH);
				foreach (ILogicBlockNode nodeToDrive in m_waysOfDrivingTestDeviceNodesLow.Keys.Intersect(m_nodesWithOpensCoverFromTestDevice))
					yield return (nodeToDrive, TTPinVal.STUCK_LOW);
			}
		}

		/// <summary>
		/// For readable nodes, yields the value the node is assumed to hold: stuck-high cover gives
		/// STUCK_LOW, and otherwise stuck-low cover gives STUCK_HIGH. Because of the else, a node
		/// with both covers yields only STUCK_LOW, and a shorts-only readable node yields nothing.
		/// </summary>
		IEnumerable<(ILogicBlockNode node, TTPinVal value)> NodesReadThroughLogicWhilePotentiallyTakingOnlyOneValue
		{
			get
			{
				foreach (ILogicBlockNode node in TestDeviceNodesReadThroughLogic)
				{
					if (m_nodesWithStuckHighCoverFromTestDevice.Contains(node))
						yield return (node, TTPinVal.STUCK_LOW);
					else if (m_nodesWithStuckLowCoverFromTestDevice.Contains(node))
						yield return (node, TTPinVal.STUCK_HIGH);
				}
			}
		}

		/// <summary>
		/// Returns true only when no way of reading the node, replayed on the faulty logic, reads
		/// through and still gives the expected flag. One reproduction returns false. nodeBeingRead
		/// must be a key of m_waysOfReadingNodes.
		/// </summary>
		bool DoesFaultAffectReadabilityOfNodeWhichTakesBothValues(ILogicBlockNode nodeBeingRead, TestCoverLogicBlock faultyLogicBlock)
		{
			bool allSucceeded = true;
			foreach ((DriveState ds, ILogicBlockNode end, bool isRead) in m_waysOfReadingNodes[nodeBeingRead])
			{
				// A way counts as affected when it cannot read through under the fault, or when
				// its actual value differs from isRead or is null.
				if (faultyLogicBlock.NodeCanBeReadThroughNode(ds, nodeBeingRead, end, out bool? actual, false))
				{
					if (actual == isRead)
					{
						allSucceeded = false;
						break;
					}
				}
			}
			return allSucceeded;
		}

		void ApplyStucksCover(ILogicBlockNode node, NcTestCoverage stuckCover, List<ITestCoverProvider> dependencies)
		{
			// XJEaseCovProvider is the only thing which can prevent us finding stucks cover, so only need to apply it when this is the case
			Func<NcTestCoverage, bool> enabledFunc = c => c.HasCover(NcTestCoverage.StuckLow) && c.HasCover(NcTestCoverage.StuckHigh);
			// Registered on the faulty node's net, and enabled only when the combined cover has
			// both stuck values.
			var stuckProvider = new ConditionalTestCoverProvider(node.LogicBlockRelevantNet.DisplayName, "", stuckCover, dependencies, enabledFunc, m_profile);
			m_netCoversToApply.Add(node.LogicBlockRelevantNet, stuckProvider);
		}

		/// <summary>
		/// Forces faultNode to stuckValue and evaluates every way of reading nodeBeingRead while
		/// that node is held at its assumed value. Cover is added only if all ways give a defined
		/// value that differs from the read expected under that assumption.
		/// </summary>
		void ApplyStucksCoverToNodeWhichAffectsValueReadFromNodeWhichTakesOneValue(ILogicBlockNode faultNode, ILogicBlockNode nodeBeingRead, TTPinVal stuckValue, TTPinVal valueTakenByNodeBeingRead, List<ITestCoverProvider> dependencies)
		{
			TestCoverLogicBlock faultyLogicBlock = GenerateFaultyLogicWithForcedNode(faultNode, stuckValue);

			foreach ((DriveState ds, ILogicBlockNode end, bool isRead) in m_waysOfReadingNodes[nodeBeingRead])
			{
				// nodeBeingRead is injected as an extra driven node, so each read is evaluated
				// under both the fault and the assumed value.
				TTPinVal? value = faultyLogicBlock.GetDefiniteOutputValueForXJEase(ds, end, null, new ExtraDrivenNode(nodeBeingRead, valueTakenByNodeBeingRead), false);

				//if the read value with the node forced is undefined, then ignore
				if (value == null || value == TTPinVal.RELEASE)
					return;
				// The == operators group left to right, giving (held STUCK_HIGH) == isRead.
				// Example: held STUCK_HIGH with isRead true stops on a HIGH read, and held
				// STUCK_LOW with isRead false also stops on a HIGH read.
				if (valueTakenByNodeBeingRead == TTPinVal.STUCK_HIGH == isRead && value == TTPinVal.HIGH)
					return;
				// Mirror case: held STUCK_LOW with isRead true, or STUCK_HIGH with isRead false,
				// stops on a LOW read.
				if (valueTakenByNodeBeingRead == TTPinVal.STUCK_LOW == isRead && value == TTPinVal.LOW)
					return;
			}

			// Otherwise apply the cover
			var provider = new ConditionalTestCoverProvider(faultNode.LogicBlockRelevantNet.DisplayName, "", stuckValue == TTPinVal.STUCK_HIGH ? NcTestCoverage.StuckHigh : NcTestCoverage.StuckLow, dependencies,
				c => c.HasCover(valueTakenByNodeBeingRead == TTPinVal.STUCK_HIGH ? NcTestCoverage.StuckLow : NcTestCoverage.StuckHigh) && !c.HasCover(valueTakenByNodeBeingRead == TTPinVal.STUCK_HIGH ? NcTestCoverage.StuckHigh : NcTestCoverage.StuckLow), m_profile);
			// The enabling test above needs the stuck opposite to the assumed value and not the
			// matching one. For an assumed STUCK_HIGH, that means StuckLow without StuckHigh.
			m_netCoversToApply.Add(faultNode.LogicBlockRelevantNet, provider);
		}

		/// <summary>
		/// Keeps the drive states where logic gives the node exactly this value. ToList runs the
		/// filter immediately, and that is also when m_canBeDrivenHighOrLow is updated.
		/// </summary>
		List<DriveState> GetWaysOfDrivingNodeWithValue(ILogicBlockNode node, TTPinVal value) =>
			m_allDriveStates.Where(ds =>
			{
				var nodeActualValue = m_logicBlock.GetDefiniteOutputValueForXJEase(ds, node);
				if (nodeActualValue == value)
				{
					//If the node can be driven high or low, then won't not be detectable as opens or stuck at faults
					m_canBeDrivenHighOrLow.Add(node);

					//we don't want to let ourselves be driven used by the thing we're connected to
					if (!ds.NetIsDrivenButNotThroughLogic(node.LogicBlockRelevantNet))
						return true;
				}
				return false;
			}).ToList();

		/// <summary>
		/// Forces faultNode to stuckValue and requires every stored way of driving drivenNode to
		/// valueToDrive to still give valueToDrive or RELEASE. valueToDrive HIGH selects the HIGH
		/// table and any other value the LOW table; drivenNode must be a key of the chosen table.
		/// </summary>
		void ApplyStuckCoverToNodeAffectingWritingOfTestDeviceNode(ILogicBlockNode faultNode, ILogicBlockNode drivenNode, TTPinVal valueToDrive, TTPinVal stuckValue, List<ITestCoverProvider> dependencies, Func<NcTestCoverage, bool> enabledFunc)
		{
			TestCoverLogicBlock faultyLogicBlock = GenerateFaultyLogicWithForcedNode(faultNode, stuckValue);

			bool allSucceeded = true;
			foreach (DriveState ds in valueToDrive == TTPinVal.HIGH ? m_waysOfDrivingTestDeviceNodesHigh[drivenNode] : m_waysOfDrivingTestDeviceNodesLow[drivenNode])
			{
				TTPinVal? actual = faultyLogicBlock.GetDefiniteOutputValueForXJEase(ds, drivenNode);
				// Example: when driving HIGH, a HIGH or RELEASE result keeps scanning, while LOW
				// or an undetermined result stops with no cover.
				if (actual == null || (actual != valueToDrive && actual != TTPinVal.RELEASE))
				{
					allSucceeded = false;
					break;
				}
			}
			if (allSucceeded)
			{
				//Apply the cover
				var provider = new ConditionalTestCoverProvider(faultNode.LogicBlockRelevantNet.DisplayName, "", stuckValue == TTPinVal.STUCK_HIGH ? NcTestCoverage.StuckHigh : NcTestCoverage.StuckLow, dependencies, enabledFunc, m_profile);
				m_netCoversToApply.Add(faultNode.LogicBlockRelevantNet, provider);
			}
		}

		/// <summary>
		/// Adds cover only when the fault leaves drivenNode undefined or released under every way
		/// of driving it HIGH and every way of driving it LOW; any defined value returns early.
		/// drivenNode must be in both driving tables.
		/// </summary>
		void ApplyStucksCoverToNodeWhichAffectsWriteabilityOfNodeDrivenToBothValues(ILogicBlockNode faultNode, ILogicBlockNode drivenNode, TTPinVal faultValue, List<ITestCoverProvider> dependencies)
		{
			TestCoverLogicBlock faultyLogicblock = GenerateFaultyLogicWithForcedNode(faultNode, faultValue);

			//If any way of driving still resolves to a defined value, we can rule this step out and we don't need to carry on
			foreach (DriveState ds in m_waysOfDrivingTestDeviceNodesHigh[drivenNode])
			{
				TTPinVal? val = faultyLogicblock.GetDefiniteOutputValueForXJEase(ds, drivenNode);

				if (val != null && val != TTPinVal.RELEASE)
					return;
			}
			foreach (DriveState ds in m_waysOfDrivingTestDeviceNodesLow[drivenNode])
			{
				TTPinVal? val = faultyLogicblock.GetDefiniteOutputValueForXJEase(ds, drivenNode);

				if (val != null && val != TTPinVal.RELEASE)
					return;
			}

			//Apply the cover
			var provider = new ConditionalTestCoverProvider(faultNode.LogicBlockRelevantNet.DisplayName, "", faultValue == TTPinVal.STUCK_HIGH ? NcTestCoverage.StuckHigh : NcTestCoverage.StuckLow,
				dependencies, c => c.HasCover(NcTestCoverage.StuckLow) && c.HasCover(NcTestCoverage.StuckHigh), m_profile);
			m_netCoversToApply.Add(faultNode.LogicBlockRelevantNet, provider);
		}

		/// <summary>
		/// Same test for a single target: valueToDrive STUCK_HIGH checks the HIGH table, and
		/// anything else the LOW table.
		/// </summary>
		void ApplyStucksCoverToNodeWhichAffectsWritingOfNodeWhichMustBeDrivenToValue(ILogicBlockNode faultNode, ILogicBlockNode drivenNode, TTPinVal valueToDrive, TTPinVal faultValue)
		{
			var faultyLogicblock = GenerateFaultyLogicWithForcedNode(faultNode, faultValue);

			//If any way of driving still resolves to a defined value, we can rule this cover out and can stop
			foreach (DriveState ds in valueToDrive == TTPinVal.STUCK_HIGH ? m_waysOfDrivingTestDeviceNodesHigh[drivenNode] : m_waysOfDrivingTestDeviceNodesLow[drivenNode])
			{
				var val = faultyLogicblock.GetDefiniteOutputValueForXJEase(ds, drivenNode);

				if (val != null && val != TTPinVal.RELEASE)
					return;
			}

			//Apply the cover
			Func<NcTestCoverage, bool> enabledFunc = c => c.HasCover(valueToDrive == TTPinVal.STUCK_HIGH ? NcTestCoverage.StuckLow : NcTestCoverage.StuckHigh) && !c.HasCover(valueToDrive == TTPinVal.STUCK_HIGH ? NcTestCoverage.StuckHigh : NcTestCoverage.StuckLow);
			// Dependencies are looked up again with this method's own enabling test rather than
			// taken from the caller. For STUCK_HIGH they are the block-driver providers with
			// StuckLow and without StuckHigh.
			var providingNode = m_nodeNetProviders.GetProvidersWhereBlockIsDriver(drivenNode, enabledFunc);
			var provider = new ConditionalTestCoverProvider(faultNode.LogicBlockRelevantNet.DisplayName, "", faultValue == TTPinVal.STUCK_HIGH ? NcTestCoverage.StuckHigh : NcTestCoverage.StuckLow,
				providingNode, enabledFunc, m_profile);

			m_netCoversToApply.Add(faultNode.LogicBlockRelevantNet, provider);
		}

		/// <summary>
		/// Runs five passes. Each picks test-device nodes by how they relate to the logic and
		/// gathers the providers that must supply cover, skipping a node when there are none. For
		/// every remaining node, each block node is tried as a stuck-high and a stuck-low fault, so
		/// the work grows with qualifying nodes times block nodes.
		/// </summary>
		void PropagateStucksCoverage()
		{
			// Shared dependency filter: a provider qualifies with either stuck value.
			Func<NcTestCoverage, bool> enabledFunc = wo => wo.HasCover(NcTestCoverage.StuckLow) || wo.HasCover(NcTestCoverage.StuckHigh);

			// Propagate stucks coverage to nodes that affect the readability of a node which takes both values
			foreach (ILogicBlockNode testDeviceNode in TestDeviceNodesReadThroughLogicWhileTakingBothValues)
			{
				var mustCover = m_nodeNetProviders.GetProvidersWhereBlockIsReader(testDeviceNode, enabledFunc);
				if (mustCover.Count != 0)
				{
					foreach (ILogicBlockNode candidateFaultNode in m_logicBlock.Nodes)
					{
						TestCoverLogicBlock faulty = GenerateFaultyLogicWithForcedNode(candidateFaultNode, TTPinVal.STUCK_HIGH);
						// Each stuck value gets its own faulty logic and, when the read is
						// disturbed, its own provider.
						if (DoesFaultAffectReadabilityOfNodeWhichTakesBothValues(testDeviceNode, faulty))
							ApplyStucksCover(candidateFaultNode, NcTestCoverage.StuckHigh, mustCover);

						faulty = GenerateFaultyLogicWithForcedNode(candidateFaultNode, TTPinVal.STUCK_LOW);
						if (DoesFaultAffectReadabilityOfNodeWhichTakesBothValues(testDeviceNode, faulty))
							ApplyStucksCover(candidateFaultNode, NcTestCoverage.StuckLow, mustCover);
					}
				}
			}

			// Propagate stucks coverage to blocks which affect the value read from a block which potentially takes only one value
			foreach ((ILogicBlockNode nodeBeingRead, TTPinVal valueTakenByNodeBeingRead) in NodesReadThroughLogicWhilePotentiallyTakingOnlyOneValue)
			{
				var mustCover = m_nodeNetProviders.GetProvidersWhereBlockIsReader(nodeBeingRead, enabledFunc);
				if (mustCover.Count != 0)
				{
					foreach (ILogicBlockNode testDeviceNode in m_logicBlock.Nodes)
					{
						ApplyStucksCoverToNodeWhichAffectsValueReadFromNodeWhichTakesOneValue(testDeviceNode, nodeBeingRead, TTPinVal.STUCK_HIGH, valueTakenByNodeBeingRead, mustCover);
						ApplyStucksCoverToNodeWhichAffectsValueReadFromNodeWhichTakesOneValue(testDeviceNode, nodeBeingRead, TTPinVal.STUCK_LOW, valueTakenByNodeBeingRead, mustCover);
					}
				}
			}

			// Propagate stuck-low coverage to blocks which affect the value written to a node which is driven to high through logic
			foreach (ILogicBlockNode nodeBeingDrivenHigh in TestDeviceNodesDrivenHighThroughLogic)
			{
				// Only providers with stuck-low cover become dependencies here, the same test
				// enables the new providers, and both stuck values of each candidate are tried.
				var mustCover = m_nodeNetProviders.GetProvidersWhereBlockIsDriver(nodeBeingDrivenHigh, c => c.HasCover(NcTestCoverage.StuckLow));
				if (mustCover.Count != 0)
				{
					foreach (ILogicBlockNode candidateFaultNode in m_logicBlock.Nodes)
					{
						ApplyStuckCoverToNodeAffectingWritingOfTestDeviceNode(candidateFaultNode, nodeBeingDrivenHigh, TTPinVal.HIGH, TTPinVal.STUCK_HIGH, mustCover, c => c.HasCover(NcTestCoverage.StuckLow));
						ApplyStuckCoverToNodeAffectingWritingOfTestDeviceNode(candidateFaultNode, nodeBeingDrivenHigh, TTPinVal.HIGH, TTPinVal.STUCK_LOW, mustCover, c => c.HasCover(NcTestCoverage.StuckLow));
					}
				}
			}

			// Propagate stuck-high coverage to blocks which affect the value written to a node which is driven to low through logic
			foreach (ILogicBlockNode nodeBeingDrivenLow in TestDeviceNodesDrivenLowThroughLogic)
			{
				// Mirror of the previous pass, with stuck-high dependencies for nodes driven LOW.
				var mustCover = m_nodeNetProviders.GetProvidersWhereBlockIsDriver(nodeBeingDrivenLow, c => c.HasCover(NcTestCoverage.StuckHigh));
				if (mustCover.Count != 0)
				{
					foreach (ILogicBlockNode candidateFaultNode in m_logicBlock.Nodes)
					{
						ApplyStuckCoverToNodeAffectingWritingOfTestDeviceNode(candidateFaultNode, nodeBeingDrivenLow, TTPinVal.LOW, TTPinVal.STUCK_HIGH, mustCover, c => c.HasCover(NcTestCoverage.StuckHigh));
						ApplyStuckCoverToNodeAffectingWritingOfTestDeviceNode(candidateFaultNode, nodeBeingDrivenLow, TTPinVal.LOW, TTPinVal.STUCK_LOW, mustCover, c => c.HasCover(NcTestCoverage.StuckHigh));
					}
				}
			}

			// Propagate stuck to blocks which affect the writeable-ness of nodes which are driven to both values through logic
			foreach (ILogicBlockNode testDeviceNode in TestDeviceNodesDrivenToBothValuesThroughLogic)
			{
				var mustCover = m_nodeNetProviders.GetProvidersWhereBlockIsDriver(testDeviceNode, enabledFunc);
				if (mustCover.Count != 0)
				{
					foreach (ILogicBlockNode candidateFaultNode in m_logicBlock.Nodes)
					{
						ApplyStucksCoverToNodeWhichAffectsWriteabilityOfNodeDrivenToBothValues(candidateFaultNode, testDeviceNode, TTPinVal.STUCK_HIGH, mustCover);
						ApplyStucksCoverToNodeWhichAffectsWriteabilityOfNodeDrivenToBothValues(candidateFaultNode, testDeviceNode, TTPinVal.STUCK_LOW, mustCover);
					}
				}
			}

			//Propagate stucks to blocks which affect the writing of nodes with opens cover which are driven to one value through logic
			foreach ((ILogicBlockNode nodeBeingDriven, TTPinVal valueGivenByDevice) in TestDeviceNodesWithOpensPotentiallyDrivenToOnlyOneValueThroughLogic)
			{
				var mustCover = m_nodeNetProviders.GetProvidersWhereBlockIsDriver(nodeBeingDriven, enabledFunc);
				if (mustCover.Count != 0)
				{
					foreach (ILogicBlockNode candidateFaultNode in m_logicBlock.Nodes)
					{
						// The driven node itself is never tried as a candidate fault here.
						if (candidateFaultNode != nodeBeingDriven)
						{
							ApplyStucksCoverToNodeWhichAffectsWritingOfNodeWhichMustBeDrivenToValue(candidateFaultNode, nodeBeingDriven, valueGivenByDevice, TTPinVal.STUCK_HIGH);
							ApplyStucksCoverToNodeWhichAffectsWritingOfNodeWhichMustBeDrivenToValue(candidateFaultNode, nodeBeingDriven, valueGivenByDevice, TTPinVal.STUCK_LOW);
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds XJEaseShort providers in three passes. They go to nodes with a fixed relationship
		/// to a shorts-covered node driven to both values, to nodes with a fixed relationship to a
		/// shorts-covered readable node, and to each shorts-covered node from the providers on its
		/// own net. All of them go into m_netCoversToApply, and hasShorts and enabledFunc apply the
		/// same test.
		/// </summary>
		void PropagateShortsCoverage()
		{
			Func<NcTestCoverage, bool> hasShorts = x => x.HasCover(NcTestCoverage.XJEaseShort);

			void AddShortsCoverProviderToFaultNode(ILogicBlockNode node, List<ITestCoverProvider> coverDependencies)
			{
				//only need to apply this when x-jease is the reason for not getting full shorts coverage
				var provider = new ConditionalTestCoverProvider(node.LogicBlockRelevantNet.DisplayName, "", NcTestCoverage.XJEaseShort, coverDependencies, hasShorts, m_profile);
				m_netCoversToApply.Add(node.LogicBlockRelevantNet, provider);
			}

			bool enabledFunc(NcTestCoverage wn) => wn.HasCover(NcTestCoverage.XJEaseShort);

			//Propagate XJEaseShorts to nodes driven through logic
			foreach (ILogicBlockNode node in m_nodesWithShortsCoverFromTestDevice.Intersect(TestDeviceNodesDrivenToBothValuesThroughLogic))
			{
				var mustCover = m_nodeNetProviders.GetProvidersWhereBlockIsDriver(node, hasShorts);
				if (mustCover.Count != 0)
					foreach (ILogicBlockNode candidateFaultNode in m_logicBlock.Nodes)
						if (DoesFaultNodeHaveFixedRelationshipWithNodeDrivenToBothValuesThroughLogic(candidateFaultNode, node))
							AddShortsCoverProviderToFaultNode(candidateFaultNode, mustCover);
			}

			//Propagate XJEaseShorts to nodes read through logic
			foreach (ILogicBlockNode node in m_nodesWithShortsCoverFromTestDevice.Intersect(TestDeviceNodesReadThroughLogic))
			{
				var mustCover = m_nodeNetProviders.GetProvidersWhereBlockIsReader(node, hasShorts);
				if (mustCover.Count != 0)
					foreach (ILogicBlockNode candidateFaultNode in m_logicBlock.Nodes)
						if (DoesFaultNodeHaveFixedRelationshipWithNodeReadThroughLogic(candidateFaultNode, node))
							AddShortsCoverProviderToFaultNode(candidateFaultNode, mustCover);
			}

			// Propagate XJEaseShorts coverage to pins in the logic block on a node, where the coverage provider is the same as that which got the node nets
			// XJEaseShorts coverage
			foreach (ILogicBlockNode node in m_nodesWithShortsCoverFromTestDevice)
			{
				// Nodes with no shorts providers on their net are skipped.
				var providersThatGaveShortsCover = m_nodeNetProviders.GetProvidersFromNodeNet(node, enabledFunc).ToList();
				if (providersThatGaveShortsCover.Count > 0)
					AddShortsCoverProviderToFaultNode(node, providersThatGaveShortsCover);
			}
		}

		/// <summary>
		/// Checks on the unfaulted logic whether faultNode's value tracks drivenNode; any undefined
		/// or released value returns false. Each flag is set when that value is seen at least once
		/// in its group. Example: HIGH in every drive-high state and LOW in every drive-low state
		/// meets the first clause, the reverse meets the second, and mixed values in one group meet
		/// neither.
		/// </summary>
		bool DoesFaultNodeHaveFixedRelationshipWithNodeDrivenToBothValuesThroughLogic(ILogicBlockNode faultNode, ILogicBlockNode drivenNode)
		{
			bool allDriveStatesResultInFaultFlagEqualValueBeingDriven = false;
			bool allDriveStatesResultInHighlowEqualValueBeingDriven = false;
			bool allDriveStatesResultInFaultFlagOppositeValueToBeingDriven = false;
			bool allDriveStatesResultInHighlowOppositeValueToBeingDriven = false;

			foreach (var driveState in m_waysOfDrivingTestDeviceNodesHigh[drivenNode])
			{
				var communicatedValue = m_logicBlock.GetDefiniteOutputValueForXJEase(driveState, faultNode);
				if (communicatedValue == null || communicatedValue == TTPinVal.RELEASE)
					return false;
				if (communicatedValue == TTPinVal.HIGH)
					allDriveStatesResultInFaultFlagEqualValueBeingDriven = true;
				else if (communicatedValue == TTPinVal.LOW)
					allDriveStatesResultInHighlowEqualValueBeingDriven = true;
			}

			foreach (var driveState in m_waysOfDrivingTestDeviceNodesLow[drivenNode])
			{
				var communicatedValue = m_logicBlock.GetDefiniteOutputValueForXJEase(driveState, faultNode);
				if (communicatedValue == null || communicatedValue == TTPinVal.RELEASE)
					return false;
				if (communicatedValue == TTPinVal.HIGH)
					allDriveStatesResultInFaultFlagOppositeValueToBeingDriven = true;
				else if (communicatedValue == TTPinVal.LOW)
					allDriveStatesResultInHighlowOppositeValueToBeingDriven = true;
			}

			//It has fixed relationship with this issue if we can pin down a stuck at state
			return (allDriveStatesResultInFaultFlagEqualValueBeingDriven && !allDriveStatesResultInHighlowEqualValueBeingDriven && allDriveStatesResultInHighlowOppositeValueToBeingDriven && !allDriveStatesResultInFaultFlagOppositeValueToBeingDriven) ||
					(allDriveStatesResultInHighlowEqualValueBeingDriven && !allDriveStatesResultInFaultFlagEqualValueBeingDriven && allDriveStatesResultInFaultFlagOppositeValueToBeingDriven && !allDriveStatesResultInHighlowOppositeValueToBeingDriven);
		}

		/// <summary>
		/// Same test for a readable node. faultNode is evaluated with nodeToRead forced STUCK_HIGH
		/// and then STUCK_LOW, and these two groups play the roles of driving HIGH and LOW. Only
		/// the drive state of each way is used; the end node and the read flag are ignored.
		/// </summary>
		bool DoesFaultNodeHaveFixedRelationshipWithNodeReadThroughLogic(ILogicBlockNode faultNode, ILogicBlockNode nodeToRead)
		{
			bool allDriveStatesResultInFaultFlagEqualValueBeingDriven = false;
			bool allDriveStatesResultInHighlowEqualValueBeingDriven = false;
			bool allDriveStatesResultInFaultFlagOppositeValueToBeingDriven = false;
			bool allDriveStatesResultInHighlowOppositeValueToBeingDriven = false;

			foreach (var (driveState, _, _) in m_waysOfReadingNodes[nodeToRead])
			{
				var readValue = m_logicBlock.GetDefiniteOutputValueForXJEase(driveState, faultNode, null, new ExtraDrivenNode(nodeToRead, TTPinVal.STUCK_HIGH));
				if (readValue == null || readValue == TTPinVal.RELEASE)
					return false;
				if (readValue == TTPinVal.HIGH)
					allDriveStatesResultInFaultFlagEqualValueBeingDriven = true;
				else if (readValue == TTPinVal.LOW)
					allDriveStatesResultInHighlowEqualValueBeingDriven = true;

				readValue = m_logicBlock.GetDefiniteOutputValueForXJEase(driveState, faultNode, null, new ExtraDrivenNode(nodeToRead, TTPinVal.STUCK_LOW));
				if (readValue == null || readValue == TTPinVal.RELEASE)
					return false;
				if (readValue == TTPinVal.HIGH)
					allDriveStatesResultInFaultFlagOppositeValueToBeingDriven = true;
				else if (readValue == TTPinVal.LOW)
					allDriveStatesResultInHighlowOppositeValueToBeingDriven = true;
			}

			//It has fixed relationship with this issue if we can pin down a stuck at state
			return (allDriveStatesResultInFaultFlagEqualValueBeingDriven && !allDriveStatesResultInHighlowEqualValueBeingDriven && allDriveStatesResultInHighlowOppositeValueToBeingDriven && !allDriveStatesResultInFaultFlagOppositeValueToBeingDriven) ||
					(allDriveStatesResultInHighlowEqualValueBeingDriven && !allDriveStatesResultInFaultFlagEqualValueBeingDriven && allDriveStatesResultInFaultFlagOppositeValueToBeingDriven && !allDriveStatesResultInHighlowOppositeValueToBeingDriven);
		}

		/// <summary>
		/// Opens cover goes to bottom block pins that affect an opens-covered readable or
		/// both-ways-driven node. It also goes to pins whose release alone stops a node being
		/// driven to one value, and to the driver and input pins of opens providers. Connector
		/// coverage is delegated last, and only that step receives the token.
		/// </summary>
		void PropagateOpensCoverage(CancellationToken token)
		{
			// Dependencies for the first two passes may have opens or either stuck value, but the
			// providers created still need all three before they are enabled.
			bool hasStuckHighOrLowOrOpens(NcTestCoverage k) => k.HasCover(NcTestCoverage.XJEaseOpen) || k.HasCover(NcTestCoverage.StuckLow) || k.HasCover(NcTestCoverage.StuckHigh);

			foreach (ILogicBlockNode testDeviceNode in m_nodesWithOpensCoverFromTestDevice.Intersect(TestDeviceNodesReadThroughLogicWhileTakingBothValues))
			{
				var mustCover = m_nodeNetProviders.GetProvidersWhereBlockIsReader(testDeviceNode, hasStuckHighOrLowOrOpens);
				if (mustCover.Any())
					PropgateOpensCoverToBottomBlockPins(DoesFaultyPinAffectReadabilityOfNodeWhichTakesBothValuesAndHasOpensCover, testDeviceNode, mustCover, false);
			}

			foreach (ILogicBlockNode nodeDrivenToBothValues in m_nodesWithOpensCoverFromTestDevice.Intersect(TestDeviceNodesDrivenToBothValuesThroughLogic))
			{
				var mustCover = m_nodeNetProviders.GetProvidersWhereBlockIsDriver(nodeDrivenToBothValues, hasStuckHighOrLowOrOpens);
				if (mustCover.Any())
					PropgateOpensCoverToBottomBlockPins(DoesFaultyPinAffectWritingOfNetDrivenToBothValues, nodeDrivenToBothValues, mustCover, true);
			}

			PropagateOpensCoverToPinsWhichAreSoleDriversOfNetsWithTestDeviceOpensCover(TTPinVal.STUCK_HIGH);
			PropagateOpensCoverToPinsWhichAreSoleDriversOfNetsWithTestDeviceOpensCover(TTPinVal.STUCK_LOW);
			PropagateTestDeviceXJEaseOpensCoverToDriverAndInputPins();
			PropagateOpensCoverToSupernetConnectors(token);
		}

		ITestCoverProvider CreateOpensProvider(List<ITestCoverProvider> dependencies, NCPin pin)
		{
			// Enabled only when the combined cover has XJEaseOpen, StuckLow and StuckHigh.
			bool hasStuckHighAndLowAndOpens(NcTestCoverage c) => c.HasCover(NcTestCoverage.XJEaseOpen) && c.HasCover(NcTestCoverage.StuckLow) && c.HasCover(NcTestCoverage.StuckHigh);

			var opensCover = new ConditionalTestCoverProvider("opens propagated through logic", "", NcTestCoverage.XJEaseOpen, dependencies, hasStuckHighAndLowAndOpens, m_profile);
			// The pin and the provider are linked in both directions before returning, so callers
			// can extend the same provider to more pins.
			pin.AddTestCoverage(opensCover);
			opensCover.AddPin(pin);
			return opensCover;
		}

		/// <summary>
		/// For each bottom block pin the predicate accepts, adds a new opens provider. When the
		/// pin's net lies on a different supernet from the node, the same provider is also placed
		/// on the default driver pin (isDriving) or reader pin of the block node on that other
		/// supernet.
		/// </summary>
		void PropgateOpensCoverToBottomBlockPins(
			Func<NCPin, ILogicBlockNode, bool> shouldApplyProvider,
			ILogicBlockNode node, List<ITestCoverProvider> dependencies, bool isDriving)
		{
			void ContinueThroughConnector(NCPin pin, ITestCoverProvider provider)
			{
				//move to the node on the other side
				var targetNode = m_logicBlock.Nodes.FirstOrDefault(n => n.LogicBlockRelevantNet.SuperNet == pin.Net.SuperNet);
				if (targetNode == null)
					return;

				NCPin driverPin;
				if (isDriving && m_queryDefaultDriverOrInput.PinIsDriverForNode(targetNode, out driverPin))
				{
					provider.AddPin(driverPin);
					driverPin.AddTestCoverage(provider);
				}

				NCPin inputPin;
				if (!isDriving && m_queryDefaultDriverOrInput.PinIsReaderForNode(targetNode, out inputPin))
				{
					provider.AddPin(inputPin);
					inputPin.AddTestCoverage(provider);
				}
			}

			foreach (NCPin pin in m_logicBlock.AllBottomBlockPins)
			{
				if (!shouldApplyProvider(pin, node))
					continue;
				var provider = CreateOpensProvider(dependencies, pin);
				if (pin.Net.SuperNet != node.LogicBlockRelevantNet.SuperNet)
				{
					ContinueThroughConnector(pin, provider);
				}
			}
		}

		/// <summary>
		/// Forces the pin stuck-high and stuck-low and replays each way of reading the node. A
		/// fault that still reproduces the expected read clears its flag. The first such way ends
		/// the scan for both faults, so a flag not yet cleared then stays true; the method returns
		/// true only when both flags are still true.
		/// </summary>
		bool DoesFaultyPinAffectReadabilityOfNodeWhichTakesBothValuesAndHasOpensCover(NCPin pin, ILogicBlockNode nodeBeingRead)
		{
			TestCoverLogicBlock logicAsIfPinIsStuckHigh = GenerateFaultyLogicWithForcedPin(pin, TTPinVal.STUCK_HIGH);
			TestCoverLogicBlock logicAsIfPinIsStuckLow = GenerateFaultyLogicWithForcedPin(pin, TTPinVal.STUCK_LOW);

			bool thereIsAtLeastOneWayOfReadingNodeWhereStuckHighDoesntAffectTheRead = true;
			bool thereIsAtLeastOneWayOfReadingNodeWhereStuckLowDoesntAffectTheRead = true;

			foreach (var (driveState, endNode, isRead) in m_waysOfReadingNodes[nodeBeingRead])
			{
				if (logicAsIfPinIsStuckHigh.NodeCanBeReadThroughNode(driveState, nodeBeingRead, endNode, out bool? readValueWithPinForcedToStuckHigh, false))
				{
					if (readValueWithPinForcedToStuckHigh == isRead)
					{
						thereIsAtLeastOneWayOfReadingNodeWhereStuckHighDoesntAffectTheRead = false;
						break;
					}
				}
				if (logicAsIfPinIsStuckLow.NodeCanBeReadThroughNode(driveState, nodeBeingRead, endNode, out bool? readValueWithPinForcedToStuckLow, false))
				{
					if (readValueWithPinForcedToStuckLow == isRead)
					{
						thereIsAtLeastOneWayOfReadingNodeWhereStuckLowDoesntAffectTheRead = false;
						break;
					}
				}
			}

			return thereIsAtLeastOneWayOfReadingNodeWhereStuckHighDoesntAffectTheRead && thereIsAtLeastOneWayOfReadingNodeWhereStuckLowDoesntAffectTheRead;
		}

		/// <summary>
		/// A flag is cleared when, under that fault, some way of driving the node to a value still
		/// gives that value. Returns true when the stuck-high pin breaks all HIGH ways or all LOW
		/// ways and the stuck-low pin does likewise. nodeBeingDriven must be in both tables.
		/// </summary>
		bool DoesFaultyPinAffectWritingOfNetDrivenToBothValues(NCPin pin, ILogicBlockNode nodeBeingDriven)
		{
			TestCoverLogicBlock logicAsIfPinIsStuckHigh = GenerateFaultyLogicWithForcedPin(pin, TTPinVal.STUCK_HIGH);
			TestCoverLogicBlock logicAsIfPinIsStuckLow = GenerateFaultyLogicWithForcedPin(pin, TTPinVal.STUCK_LOW);

			bool thereIsAtLeastOneWayOfDrivingNodeHighWhereStuckHighDoesntAffectTheValueDriven = true;
			bool thereIsAtLeastOneWayOfDrivingNodeLowWhereStuckHighDoesntAffectTheValueDriven = true;
			bool thereIsAtLeastOneWayOfDrivingNodeHighWhereStuckLowDoesntAffectTheValueDriven = true;
			bool thereIsAtLeastOneWayOfDrivingNodeLowWhereStuckLowDoesntAffectTheValueDriven = true;

			foreach (DriveState driveState in m_waysOfDrivingTestDeviceNodesHigh[nodeBeingDriven])
			{
				// Testing the flag first skips further logic evaluation once that flag is cleared.
				if (thereIsAtLeastOneWayOfDrivingNodeHighWhereStuckHighDoesntAffectTheValueDriven && logicAsIfPinIsStuckHigh.GetDefiniteOutputValueForXJEase(driveState, nodeBeingDriven) == TTPinVal.HIGH)
					thereIsAtLeastOneWayOfDrivingNodeHighWhereStuckHighDoesntAffectTheValueDriven = false;
				if (thereIsAtLeastOneWayOfDrivingNodeHighWhereStuckLowDoesntAffectTheValueDriven && logicAsIfPinIsStuckLow.GetDefiniteOutputValueForXJEase(driveState, nodeBeingDriven) == TTPinVal.HIGH)
					thereIsAtLeastOneWayOfDrivingNodeHighWhereStuckLowDoesntAffectTheValueDriven = false;
			}

			foreach (DriveState driveState in m_waysOfDrivingTestDeviceNodesLow[nodeBeingDriven])
			{
				if (thereIsAtLeastOneWayOfDrivingNodeLowWhereStuckHighDoesntAffectTheValueDriven && logicAsIfPinIsStuckHigh.GetDefiniteOutputValueForXJEase(driveState, nodeBeingDriven) == TTPinVal.LOW)
					thereIsAtLeastOneWayOfDrivingNodeLowWhereStuckHighDoesntAffectTheValueDriven = false;
				if (thereIsAtLeastOneWayOfDrivingNodeLowWhereStuckLowDoesntAffectTheValueDriven && logicAsIfPinIsStuckLow.GetDefiniteOutputValueForXJEase(driveState, nodeBeingDriven) == TTPinVal.LOW)
					thereIsAtLeastOneWayOfDrivingNodeLowWhereStuckLowDoesntAffectTheValueDriven = false;
			}

			// Example: stuck-high leaves one HIGH way working but breaks every LOW way, and
			// stuck-low breaks every HIGH way, so both halves hold.
			return (thereIsAtLeastOneWayOfDrivingNodeHighWhereStuckHighDoesntAffectTheValueDriven || thereIsAtLeastOneWayOfDrivingNodeLowWhereStuckHighDoesntAffectTheValueDriven)
					&& (thereIsAtLeastOneWayOfDrivingNodeHighWhereStuckLowDoesntAffectTheValueDriven || thereIsAtLeastOneWayOfDrivingNodeLowWhereStuckLowDoesntAffectTheValueDriven);
		}

		/// <summary>
		/// valueToDrive STUCK_HIGH handles opens-covered nodes driven HIGH through logic, and any
		/// other value those driven LOW. One provider per node is shared by every bottom block pin
		/// on the node's net whose release leaves the node RELEASE under every stored drive state.
		/// </summary>
		void PropagateOpensCoverToPinsWhichAreSoleDriversOfNetsWithTestDeviceOpensCover(TTPinVal valueToDrive)
		{
			// Dependencies need only opens or the opposite stuck, while the provider needs both:
			// for STUCK_HIGH, StuckLow and XJEaseOpen.
			Func<NcTestCoverage, bool> hasOpensOrOppositeStuck = c => c.HasCover(NcTestCoverage.XJEaseOpen) || c.HasCover(valueToDrive == TTPinVal.STUCK_HIGH ? NcTestCoverage.StuckLow : NcTestCoverage.StuckHigh);

			var nodesToDriveWithValue = valueToDrive == TTPinVal.STUCK_HIGH ? TestDeviceNodesDrivenHighThroughLogic : TestDeviceNodesDrivenLowThroughLogic;
			foreach (ILogicBlockNode nodeDrivenHighOrLow in nodesToDriveWithValue.Intersect(m_nodesWithOpensCoverFromTestDevice))
			{
				var mustCover = m_nodeNetProviders.GetProvidersWhereBlockIsDriver(nodeDrivenHighOrLow, hasOpensOrOppositeStuck);
				if (mustCover.Count != 0)
				{
					// Built before any pin qualifies, so it may end up attached to no pin.
					ConditionalTestCoverProvider opensCoverProvider = new ConditionalTestCoverProvider(nodeDrivenHighOrLow.LogicBlockRelevantNet.DisplayName, "", NcTestCoverage.XJEaseOpen,
						mustCover, c => c.HasCover(valueToDrive == TTPinVal.STUCK_HIGH ? NcTestCoverage.StuckLow : NcTestCoverage.StuckHigh) && c.HasCover(NcTestCoverage.XJEaseOpen), m_profile);
					foreach (var pin in nodeDrivenHighOrLow.LogicBlockRelevantNet.AllConnectedPins)
					{
						if (m_logicBlock.AllBottomBlockPins.Contains(pin))
						{
							// The pin is forced to RELEASE. Any other result at the node in any
							// stored drive state rules the pin out.
							TestCoverLogicBlock logicAsIfPinIsTristate = GenerateFaultyLogicWithForcedPin(pin, TTPinVal.RELEASE);
							bool allWaysOfDrivingNodeWithValueResultInTristateFault = true;
							var driveStates = valueToDrive == TTPinVal.STUCK_HIGH ? m_waysOfDrivingTestDeviceNodesHigh[nodeDrivenHighOrLow] : m_waysOfDrivingTestDeviceNodesLow[nodeDrivenHighOrLow];
							foreach (DriveState driveState in driveStates)
							{
								if (logicAsIfPinIsTristate.GetDefiniteOutputValueForXJEase(driveState, nodeDrivenHighOrLow) != TTPinVal.RELEASE)
								{
									allWaysOfDrivingNodeWithValueResultInTristateFault = false;
									break;
								}
							}
							if (allWaysOfDrivingNodeWithValueResultInTristateFault)
							{
								pin.AddTestCoverage(opensCoverProvider);
								opensCoverProvider.AddPin(pin);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// For each node with device opens cover, collects the providers on its net that have opens
		/// cover and groups them by the node pin each drives or reads. Each pin then gets one
		/// provider that depends on its whole group. Example: two providers driving the same pin
		/// give that pin one provider with two dependencies.
		/// </summary>
		void PropagateTestDeviceXJEaseOpensCoverToDriverAndInputPins()
		{
			bool enabledFunc(NcTestCoverage c) => c.HasCover(NcTestCoverage.XJEaseOpen);
			IEnumerable<ILogicBlockNode> nodesWithOpens = m_nodeNetProviders.GetNodesWithTestCoverageFromDevice(NcTestCoverage.XJEaseOpen);
			foreach (var node in nodesWithOpens)
			{
				IEnumerable<ITestCoverProvider> providersFromNetWithXjeaseOpensCover = m_nodeNetProviders.GetProvidersFromNodeNet(node, c => c.HasCover(NcTestCoverage.XJEaseOpen));
				// A fresh map per node, so grouping never spans nodes.
				Dictionary<NCPin, List<ITestCoverProvider>> propagateTo = new Dictionary<NCPin, List<ITestCoverProvider>>();

				void AddToDictionary(NCPin pin, ITestCoverProvider provider)
				{
					if (propagateTo.ContainsKey(pin))
						propagateTo[pin].Add(provider);
					else
						propagateTo.Add(pin, new List<ITestCoverProvider> { provider });
				}

				foreach (var provider in providersFromNetWithXjeaseOpensCover)
				{
					// A provider that both drives and reads is added once per role.
					if (m_nodeNetProviders.ProviderHasPinAsDriver(node, provider, out var driverPin))
						AddToDictionary(driverPin, provider);
					if (m_nodeNetProviders.ProviderHasPinAsReader(node, provider, out var inputPin))
						AddToDictionary(inputPin, provider);
				}

				foreach (var pp in propagateTo)
					PropagateOpensToPin(node, pp.Key, pp.Value);
			}

			void PropagateOpensToPin(ILogicBlockNode node, NCPin pin, List<ITestCoverProvider> providers)
			{
				// Enabled by XJEaseOpen alone.
				var opensCover = new ConditionalTestCoverProvider(node.LogicBlockRelevantNet.DisplayName, "propagated to test pins", NcTestCoverage.XJEaseOpen, providers, enabledFunc, m_profile);
				pin.AddTestCoverage(opensCover);
				opensCover.AddPin(pin);
			}
		}

		void PropagateOpensCoverToSupernetConnectors(CancellationToken token)
		{
			// Delegates connector opens for every node whose net is category Net and belongs to an
			// NCSuperNet. Nodes sharing a supernet pass it more than once, and the token is
			// forwarded each time.
			foreach (ILogicBlockNode node in m_logicBlock.Nodes)
			{
				NCNetBase net = node.LogicBlockRelevantNet;
				if (net.SuperNet is NCSuperNet supernet && net.Category == NetCategory.Net)
				{
					m_netOpensCoverageFinder.CalculateXJEaseOpensCoverageFromConnectors(supernet, token, m_profile);
				}
			}
		}
	}
}
