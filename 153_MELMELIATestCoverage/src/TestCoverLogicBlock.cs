/*
 * Works out, for one logic block and one JTAG profile, which sets of net drives and reads ("drive
 * states") can exercise the block's truth table, and what those drive states make each node do.
 * The constructor records which node nets the profile can read or write. Drive states are first
 * generated row by row from the truth table, then repeatedly pruned against the values the logic
 * itself would drive. A node's possible values under a drive state come from the truth-table rows
 * whose active inputs agree with it; those rows are cached per drive state and must be dropped
 * before a cached drive state is changed. These evaluations feed control-relationship discovery,
 * read-through checks and fault detection, which compares this block with a faulty copy made by
 * GenerateLogicWithForcedPins.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.TestCoverage.AccessLayer;
using MELMELIA.TestCoverage.Extensions;

namespace MELMELIA.TestCoverage;

/// <summary>
/// One instance wraps one NCLogicBlock; copies made with forced pins share its profile query,
/// access finder and always-driven cache, but get their own access sets and result caches.
/// </summary>
internal class TestCoverLogicBlock
{
    private readonly NCLogicBlock m_lb;

    /// <summary>
    /// Answers whether a net is always driven by JTAG or from outside for the current profile; the
    /// same object is handed to every block made by GenerateLogicWithForcedPins.
    /// </summary>
    private readonly AlwaysDrivenJtagOrExternalCache m_alwaysDrivenByJtagOrExternal;

    private readonly IDirectAccessFinder m_directAccessFinder;
    private readonly IQueryJtagProfile m_queryJtagProfile;
    private readonly string m_profileName;
    /// <summary>
    /// Filled on the first read of ExcercisedObservableControlRelationships and kept for the life
    /// of the instance.
    /// </summary>
    private List<ControlRelationship> m_controlRelationshipsCache;
    private Dictionary<NCLogicBlock, LogicBlockMerger> m_mergersCache;
    /// <summary>
    /// Maps each super net to the indices of every node of this block on it; for example, nodes 0
    /// and 3 on one super net give an entry [0, 3], so enumerated input values are applied to both
    /// columns together.
    /// </summary>
    private readonly Dictionary<NCNetBase, int[]> m_connectedNodes;
    private readonly int m_nodeCount;
    private readonly int m_truthTableRowCount;
    /// <summary>
    /// Compatible rows keyed by drive state, used only for calls with no pull to ignore and no
    /// extra driven node; this one covers the case where unpredictable nets are not ignored.
    /// ClearCachesValues empties all four caches for a drive state.
    /// </summary>
    private readonly Dictionary<DriveState, IEnumerable<int>> m_compatibleRowsWithOnlyDriveState = new();

    /// <summary>
    /// Same cache as above for calls that ignore unpredictable nets.
    /// </summary>
    private readonly Dictionary<DriveState, IEnumerable<int>>
        m_compatibleRowsWithOnlyDriveStateAndUncategorisedDevicesIgnored = new();

    /// <summary>
    /// Cached FoundMissingRowCore results under the same key and conditions as the compatible-row
    /// caches, one per setting of ignoreUnpredictableNets.
    /// </summary>
    private readonly Dictionary<DriveState, bool> m_foundMissingRowWithOnlyDriveState = new();

    private readonly Dictionary<DriveState, bool> m_foundMissingRowWithOnlyDriveStateAndUncategorisedDevicesIgnored =
        new();

    /// <summary>
    /// Built on first use: one merger per bottom block, pairing this block with that bottom block
    /// so GetDrivers and HasActiveInputOnBottomBlock can test row compatibility across the
    /// hierarchy.
    /// </summary>
    private Dictionary<NCLogicBlock, LogicBlockMerger> Mergers
    {
        get
        {
            if (m_mergersCache == null)
            {
                m_mergersCache = new Dictionary<NCLogicBlock, LogicBlockMerger>();
                foreach (NCLogicBlock b in m_lb.BottomBlocks)
                {
                    m_mergersCache[b] = new LogicBlockMerger(m_lb, b, new ConnectedNodeCollection(m_lb, b));
                }
            }

            return m_mergersCache;
        }
    }

    public IEnumerable<ILogicBlockNode> Nodes => m_lb.Nodes;

    /// <summary>
    /// Both sets are filled once in the constructor from each node's LogicBlockRelevantNet, so
    /// IsNetReadable and IsNetWriteable are plain membership tests afterwards.
    /// </summary>
    private readonly HashSet<NCNetBase> m_jtagReadableNets = new();
    private readonly HashSet<NCNetBase> m_jtagWriteableNets = new();

    public TestCoverLogicBlock(
        NCLogicBlock lb,
        IQueryJtagProfile queryJtagProfile,
        string profileName,
        IDirectAccessFinder directAccessFinder,
        AlwaysDrivenJtagOrExternalCache alwaysDrivenJtagOrExternalCache)
    {
        m_lb = lb;
        // Only this argument is checked; a null query profile throws NullReferenceException naming
        // the parameter, while the other arguments are stored unchecked.
        m_queryJtagProfile = queryJtagProfile ?? throw new NullReferenceException("queryJtagProfile");
        m_profileName = profileName;
        m_directAccessFinder = directAccessFinder;
        // When no shared cache is supplied, a new one is built from the profile query, so its
        // entries are not shared with other blocks.
        m_alwaysDrivenByJtagOrExternal = alwaysDrivenJtagOrExternalCache ??
                                         new AlwaysDrivenJtagOrExternalCache(m_queryJtagProfile);
        m_nodeCount = m_lb.Nodes.Count;
        m_truthTableRowCount = m_lb.NumTruthTableRows;

        // Pairs each node with its index, then groups the pairs by super net so m_connectedNodes
        // can list all columns that carry one electrical net.
        IGrouping<NCNetBase, (ILogicBlockNode, int)>[] nets = Nodes
            .Select((n, i) => (n, i))
            .GroupBy(n => n.Item1.LogicBlockRelevantNet.SuperNet)
            .ToArray();

        m_connectedNodes = nets.ToDictionary(n => n.Key, n => n.Select(x => x.Item2).ToArray());

        // Queries the access finder once per node for this profile; a net appearing on several
        // nodes is simply added again to the set.
        for (var i = 0; i < m_nodeCount; i++)
        {
            NCNetBase net = m_lb.Nodes[i].LogicBlockRelevantNet;
            if (m_directAccessFinder.IsNetReadable(net, m_profileName))
            {
                m_jtagReadableNets.Add(net);
            }

            if (m_directAccessFinder.IsNetWriteable(net, m_profileName))
            {
                m_jtagWriteableNets.Add(net);
            }
        }
    }

    public bool IsNetReadable(NCNetBase net)
    {
        return m_jtagReadableNets.Contains(net);
    }

    public bool IsNetWriteable(NCNetBase net)
    {
        return m_jtagWriteableNets.Contains(net);
    }

    /// <summary>
    /// The first read runs the full search and materialises it into a list; later reads return that
    /// same list.
    /// </summary>
    public IEnumerable<ControlRelationship> ExcercisedObservableControlRelationships =>
        m_controlRelationshipsCache ??= GetExcercisedObservableControlRelationships().ToList();

    public NCLogicBlock UnderlyingBlock => m_lb;

    /// <summary>
    /// Union of the nodes of every bottom block; the foreach casts each node to NCPin, and the set
    /// removes nodes shared between bottom blocks.
    /// </summary>
    public IEnumerable<NCPin> AllBottomBlockPins
    {
        get
        {
            var set = new HashSet<NCPin>();
            foreach (NCLogicBlock bottomBlock in m_lb.BottomBlocks)
            {
                foreach (NCPin node in bottomBlock.Nodes)
                {
                    set.Add(node);
                }
            }

            return set;
        }
    }

    /// <summary>
    /// True when no node net of this block is readable under the profile.
    /// </summary>
    public bool NoJTAGReadAccess => m_jtagReadableNets.Count == 0;

    /// <summary>
    /// For each pair of rows that differ only in the controlling node's input, yields at most one
    /// candidate: the first other node, by index, that is a logic net, is readable, has different
    /// values in the two rows, and is an active output in at least one of them.
    /// </summary>
    public IEnumerable<PossibleControlRelationship> GetPossibleObservableControlRelationships(
        ILogicBlockNode controllingNode)
    {
        int controlProbeIndex = m_lb.GetNodeIndex(controllingNode);

        System.Collections.ObjectModel.ReadOnlyCollection<ILogicBlockNode> nodes = m_lb.Nodes;

        foreach ((int index, int index2) in m_lb.GetRowPairsWithSingleChangedInput(controlProbeIndex))
        {
            for (var probeIndex = 0; probeIndex < m_nodeCount; probeIndex++)
            {
                if (probeIndex == controlProbeIndex)
                {
                    continue;
                }

                NCNetBase probeNet = nodes[probeIndex].LogicBlockRelevantNet;
                if (probeNet.Category != NetCategory.Logic)
                {
                    continue;
                }

                TTPinVal outputValue1 = m_lb.GetTTValue(index, probeIndex);
                TTPinVal outputValue2 = m_lb.GetTTValue(index2, probeIndex);

                if (outputValue1 == outputValue2)
                {
                    continue;
                }

                // A change between two non-output values cannot be observed, so at least one side
                // must be driven by the block.
                if (!outputValue1.IsActiveOutput() && !outputValue2.IsActiveOutput())
                {
                    continue;
                }

                if (!IsNetReadable(probeNet))
                {
                    continue;
                }

                yield return new PossibleControlRelationship()
                {
                    ControlledNode = probeIndex, Row1 = index, Row2 = index2
                };

                // Stops after the first qualifying probe, so each row pair gives at most one
                // candidate, always the lowest such index.
                break;
            }
        }
    }

    /// <summary>
    /// If the node's net is writeable, every row index is yielded; otherwise only rows where the
    /// node is an active output. With 8 rows and a non-writeable node that is an output in rows 2
    /// and 5, the result is 2, 5.
    /// </summary>
    public IEnumerable<int> GetRowsWhereNodeIsOutputOrWriteableFromJtag(ILogicBlockNode node)
    {
        int nodeIndex = m_lb.GetNodeIndex(node);
        for (var ttRow = 0; ttRow < m_truthTableRowCount; ttRow++)
        {
            if (m_lb.GetTTValue(ttRow, nodeIndex).IsActiveOutput() || IsNetWriteable(node.LogicBlockRelevantNet))
            {
                yield return ttRow;
            }
        }
    }

    /// <summary>
    /// The new instance wraps the forced-pin view of this block and so recomputes its access sets
    /// and starts with empty caches, but shares the always-driven cache.
    /// </summary>
    public TestCoverLogicBlock GenerateLogicWithForcedPins(Dictionary<NCPin, TTPinVal> forcedPins)
    {
        return new TestCoverLogicBlock(new NCLogicBlockWithForcedPins(m_lb, forcedPins), m_queryJtagProfile,
            m_profileName, m_directAccessFinder, m_alwaysDrivenByJtagOrExternal);
    }

    /// <summary>
    /// Picks a subset of connection-test drive states that still shows every bottom block that can
    /// ever drive each node, trying states with the fewest drivers first; it falls back to all
    /// states when no smaller subset covers every node.
    /// </summary>
    public IEnumerable<DriveState> GetConnectionTestDriveStatesWithMinimumDriverCounts()
    {
        // Uses X expansion and no row filter, so every truth-table row can contribute.
        HashSet<DriveState> driveStates =
            new(GetConnectionTestDriveStates(true, _ => true));
        // With no drive states there is nothing to choose from; this also means every node gets at
        // least one driver-count key below, which the Max and Min calls in the ordering rely on.
        if (driveStates.Count == 0)
        {
            return Enumerable.Empty<DriveState>();
        }

        if (m_lb.SubBlocks.Count == 0 && m_lb.SuperBlocks.Count == 0)
        {
            //If there are no super blocks or sub blocks, there can be no  compartive merges, so we can just return all the drive states.
            return driveStates;
        }

        // Per node, every bottom block that drives it in any drive state, which is the target each
        // node's coverage must reach.
        Dictionary<ILogicBlockNode, HashSet<NCLogicBlock>> bottomBlocksEverDrivingNode =
            new(m_nodeCount);

        // Per node, drive states grouped by how many bottom blocks drive that node in them.
        Dictionary<ILogicBlockNode, Dictionary<int, HashSet<DriveState>>> driveStatesSortedByDriverCount =
            new(m_nodeCount);

        // Per node and drive state, the bottom blocks driving that node over the state's
        // compatible rows.
        Dictionary<ILogicBlockNode, Dictionary<DriveState, List<NCLogicBlock>>> maximalBottomBlockSetByNodeAndDriveStates =
            new(m_nodeCount);

        HashSet<DriveState> returnedDriveStates = new();

        // Per node, the bottom blocks seen driving it in the drive states picked so far.
        Dictionary<ILogicBlockNode, HashSet<NCLogicBlock>> logicBlocksWhichHaveDriven = new();

        // First, we generate, for each node and each driveState, the set of bottom blocks which can drive that node
        // in that drive state, in the fewest possible drivers.
        foreach (ILogicBlockNode node in m_lb.Nodes)
        {
            bottomBlocksEverDrivingNode[node] = new HashSet<NCLogicBlock>();
            driveStatesSortedByDriverCount[node] = new Dictionary<int, HashSet<DriveState>>();
            maximalBottomBlockSetByNodeAndDriveStates[node] = new Dictionary<DriveState, List<NCLogicBlock>>();
            logicBlocksWhichHaveDriven[node] = new HashSet<NCLogicBlock>();

            foreach (DriveState driveState in driveStates)
            {
                // Collects drivers across every row compatible with the drive state, so the count
                // is the number of distinct bottom blocks that can drive the node there.
                List<NCLogicBlock> maximalBottomBlockSet = GetMaximalSetOfDrivers(driveState, node).ToList();

                maximalBottomBlockSetByNodeAndDriveStates[node][driveState] = maximalBottomBlockSet;

                int driverCount = maximalBottomBlockSet.Count;
                // Creates the bucket the first time a count is seen; for example, counts 1, 3, 1
                // produce buckets 1 and 3, with two states in bucket 1.
                if (!driveStatesSortedByDriverCount[node].ContainsKey(driverCount))
                {
                    driveStatesSortedByDriverCount[node][driverCount] = new HashSet<DriveState>();
                }

                driveStatesSortedByDriverCount[node][driverCount].Add(driveState);

                foreach (NCLogicBlock bottomBlock in maximalBottomBlockSet)
                {
                    bottomBlocksEverDrivingNode[node].Add(bottomBlock);
                }
            }
        }

        // We include the drive states of the nodes which vary the most in the number of drivers first, because
        // finding an initial minimal set for them may let us de-prioritise the exploration of other drive states for
        // nodes which vary less, reducing the overall number of drive states that have to be tested.
        foreach (ILogicBlockNode node in m_lb.Nodes.OrderByDescending(n =>
                     driveStatesSortedByDriverCount[n].Keys.Max() - driveStatesSortedByDriverCount[n].Keys.Min()))
        {
            // Nodes are taken in descending order of the spread between their largest and smallest
            // driver counts, and within each node the buckets are taken from fewest drivers
            // upwards; a node with counts {1, 3} comes before one with only {2}.
            foreach (var driverCount in driveStatesSortedByDriverCount[node].Keys.OrderBy(n => n))
            {
                foreach (DriveState driveState in driveStatesSortedByDriverCount[node][driverCount])
                {
                    // A drive state picked for one node also counts towards every node, so its
                    // drivers are recorded for all of them.
                    returnedDriveStates.Add(driveState);

                    foreach (ILogicBlockNode maximalBottomBlockSetNode in m_lb.Nodes)
                    {
                        foreach (NCLogicBlock logicBlock in
                                 maximalBottomBlockSetByNodeAndDriveStates[maximalBottomBlockSetNode][driveState])
                        {
                            logicBlocksWhichHaveDriven[maximalBottomBlockSetNode].Add(logicBlock);
                        }
                    }
                }

                // If a logic block has been driven by every node, then we know that a subset of the set of drive
                // states returned so far is sufficient to exhibit all the driver overlaps for all the nodes.
                if (logicBlocksWhichHaveDriven.Keys.All(n => logicBlocksWhichHaveDriven[n]
                        .SetEquals(bottomBlocksEverDrivingNode[n])))
                {
                    // Checked after each bucket, so the result is the set of states picked up to
                    // the first point where every node's seen drivers equal its full driver set.
                    return returnedDriveStates;
                }
            }
        }

        // Reached when no prefix of picks covers every node; all drive states are returned.
        return driveStates;
    }

    /// <summary>
    /// Chooses how drive states are generated and pruned: connection tests avoid unpredictable nets
    /// and constant-value conflicts, the other two types ignore unpredictable nets during pruning.
    /// </summary>
    private enum CoverageType
    {
        ConnectionTest,
        XJEase,
        Access
    }

    private IEnumerable<DriveState> GetConnectionTestDriveStates(bool expandXs,
        Func<int, bool> rowFilter)
    {
        return GetUsedDriveStates(CoverageType.ConnectionTest, rowFilter, expandXs);
    }

    public IEnumerable<DriveState> GetPossibleXJEaseDriveStates(Func<int, bool> rowFilter)
    {
        return GetUsedDriveStates(CoverageType.XJEase, rowFilter, false);
    }

    public IEnumerable<DriveState> GetPossibleAccessDriveStates(Func<int, bool> rowFilter)
    {
        return GetUsedDriveStates(CoverageType.Access, rowFilter, false);
    }

    /// <summary>
    /// Two passes: drive states are first generated and pruned while avoiding driving nets the
    /// logic can drive. Only if nothing survives are they rebuilt and pruned without that
    /// restriction.
    /// </summary>
    private IEnumerable<DriveState> GetUsedDriveStates(CoverageType type,
        Func<int, bool> rowFilter,
        bool expandXs)
    {
        IEnumerable<DriveState> unfilteredStates =
            GetUniqueUnfilteredDriveStates(type, expandXs, rowFilter, true);

        IEnumerable<DriveState> usedDriveStates = GetUsedDriveStates(type, true,
            unfilteredStates);

        // Any runs the lazy pruning only until the first surviving drive state.
        if (usedDriveStates.Any())
        {
            return usedDriveStates;
        }

        return GetUsedDriveStates(type, false, GetUniqueUnfilteredDriveStates(type, expandXs,
            rowFilter, false));
    }

    /// <summary>
    /// Prunes each candidate in place until stable: a driven net whose logic can also drive it is
    /// turned into a read or dropped, and the whole state is discarded if an always-driven net
    /// would fight the logic. Removing a drive changes the compatible rows, so the loop repeats
    /// until no net is removed.
    /// </summary>
    private IEnumerable<DriveState> GetUsedDriveStates(CoverageType type, bool avoidDrivingActiveOutputs,
        IEnumerable<DriveState> unfilteredStates)
    {
        foreach (DriveState driveState in unfilteredStates)
        {
            var driveStatesToFix = true;
            var needsReads = false;
            var disproved = false;
            // Only connection tests count unpredictable nets when working out what the logic
            // drives.
            bool ignoreUnpredictableNets = type != CoverageType.ConnectionTest;
            while (driveStatesToFix)
            {
                List<NetState> netStatesToRemove = new();
                foreach (NetState netState in driveState.NetStates)
                {
                    if (!netState.LogicIsDriven)
                    {
                        continue;
                    }

                    // Finds the node on the same super net; First throws if the block has no such
                    // node.
                    ILogicBlockNode node =
                        m_lb.Nodes.First(n => n.LogicBlockRelevantNet.SuperNet == netState.Net.SuperNet);
                    // Pulls are not applied and the drive state's own drive on this net is
                    // ignored, so the flags show only what the logic itself can put on the net.
                    bool pulled = GetPossibleNodeValues(driveState, node, out bool foundOne, out bool foundZero,
                        out bool foundHiZ, false, null, ignoreUnpredictableNets, true);
                    if (AlwaysDrivenByJtagOrExternal(netState.Net))
                    {
                        // A net that is always driven cannot be released, so logic able to drive
                        // the opposite level disproves the whole drive state rather than just this
                        // entry.
                        if ((netState.ValueToDrive & foundZero) || (!netState.ValueToDrive & foundOne))
                        {
                            disproved = true;
                            break;
                        }

                        continue;
                    }

                    // An entry is removed when the logic can drive the opposite level, or, in the
                    // avoiding pass, when the logic can drive it at all; for example, ValueToDrive
                    // true with foundZero true removes it in either pass.
                    if ((((foundOne | foundZero) & avoidDrivingActiveOutputs) || (netState.ValueToDrive & foundZero) ||
                         (!netState.ValueToDrive & foundOne)))
                    {
                        netStatesToRemove.Add(netState);
                    }
                }

                // A disproved state leaves the while loop immediately and is not yielded.
                if (disproved)
                {
                    break;
                }

                driveStatesToFix = netStatesToRemove.Count > 0;

                if (driveStatesToFix)
                {
                    // The cached rows and missing-row results for this state are dropped while it
                    // still has its old contents, before the removals below change it.
                    ClearCachesValues(driveState);
                }

                foreach (NetState removedState in netStatesToRemove)
                {
                    driveState.RemoveNetState(removedState);
                    // A removed net that can be read is put back as a NetState with both flags
                    // false and marks the state as needing reads; an unreadable one simply
                    // disappears.
                    if (IsNetReadable(removedState.Net))
                    {
                        driveState.AddNetState(new NetState(removedState.Net, false, false));
                        needsReads = true;
                    }
                }
            }

            // Empty states are never yielded, and connection-test states must also pass the
            // constant-value check.
            if (driveState.NetStates.Count > 0 && !disproved)
            {
                if ((type
                     != CoverageType.ConnectionTest) || (!PossiblyConflictsWithConstantValue(driveState)))
                {
                    if (needsReads)
                    {
                        // Net-state order is only re-sorted when read entries were added in the
                        // loop above.
                        driveState.SortNetStates(m_lb);
                    }

                    yield return driveState;
                }
            }
        }
    }

    private void ClearCachesValues(DriveState driveState)
    {
        m_compatibleRowsWithOnlyDriveState.Remove(driveState);
        m_compatibleRowsWithOnlyDriveStateAndUncategorisedDevicesIgnored.Remove(driveState);
        m_foundMissingRowWithOnlyDriveState.Remove(driveState);
        m_foundMissingRowWithOnlyDriveStateAndUncategorisedDevicesIgnored.Remove(driveState);
    }

    /// <summary>
    /// True when some node with a constant 0 or 1 could take the opposite value under this drive
    /// state, with pulls applied; nets whose constant is X or HiZ are skipped.
    /// </summary>
    private bool PossiblyConflictsWithConstantValue(DriveState driveState)
    {
        foreach (ILogicBlockNode node in m_lb.Nodes)
        {
            NCNetBase net = node.LogicBlockRelevantNet;
            DriveValue constVal = net.ConstantValue;
            if (constVal == DriveValue.X || constVal == DriveValue.HiZ)
            {
                continue;
            }

            // Pulls are acknowledged here, so a pull towards the wrong level also counts as a
            // possible conflicting value.
            GetPossibleNodeValues(driveState, node, out bool foundOne, out bool foundZero, out bool _, true, null,
                false);
            if ((constVal == DriveValue.Zero & foundOne) || (constVal == DriveValue.One & foundZero))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    ///     Gets a list of drive states without checking if they're allowed by the netlist.
    /// </summary>
    /// <param name="type"></param>
    /// <param name="expandXs"></param>
    /// <param name="rowFilter"></param>
    /// <param name="avoidDrivingActiveOutputs"></param>
    /// <returns></returns>
    private IEnumerable<DriveState> GetUniqueUnfilteredDriveStates(CoverageType type, bool expandXs,
        Func<int, bool> rowFilter, bool avoidDrivingActiveOutputs = false)
    {
        // The HashSet removes duplicate drive states, which the many generation variants produce
        // for rows where they agree; this depends on DriveState's equality.
        IEnumerable<DriveState> unfilteredDriveStates =
            GetUnfilteredDriveStates(type, expandXs, rowFilter, avoidDrivingActiveOutputs);
        return new HashSet<DriveState>(unfilteredDriveStates);
    }

    /// <summary>
    ///     Gets a list of drive states without checking if they're allowed by the netlist.
    /// </summary>
    /// <param name="type"></param>
    /// <param name="expandXs"></param>
    /// <param name="rowFilter"></param>
    /// <param name="avoidDrivingActiveOutputs"></param>
    /// <returns></returns>
    private IEnumerable<DriveState> GetUnfilteredDriveStates(CoverageType type, bool expandXs,
        Func<int, bool> rowFilter, bool avoidDrivingActiveOutputs)
    {
        // Access coverage uses only the variant that drives HiZ rows low and drives Xs low.
        if (type == CoverageType.Access)
        {
            return GetUnfilteredDriveStatesCore(type, expandXs, true, false, false, rowFilter, false,
                avoidDrivingActiveOutputs);
        }

        // Each call is one variant, listed by its HiZ-drive, HiZ-high and X-high flags: (false,
        // false, false), (false, false, true), (true, false, false), (true, true, false). The
        // three further variants below are only added without X expansion.
        IEnumerable<DriveState> enumerable =
            GetUnfilteredDriveStatesCore(type, expandXs, false, false, false, rowFilter, false,
                avoidDrivingActiveOutputs);
        enumerable = enumerable.Concat(GetUnfilteredDriveStatesCore(type, expandXs, false, false, true, rowFilter,
            false, avoidDrivingActiveOutputs));

        enumerable = enumerable.Concat(GetUnfilteredDriveStatesCore(type, expandXs, true, false, false, rowFilter,
            false, avoidDrivingActiveOutputs));
        enumerable = enumerable.Concat(GetUnfilteredDriveStatesCore(type, expandXs, true, true, false, rowFilter,
            false, avoidDrivingActiveOutputs));

        if (!expandXs)
        {
            //Ignore these when for the X-expanding drive states, as there is no benefit, and reducing the range of drive states returned will improve the performance.
            enumerable = enumerable.Concat(GetUnfilteredDriveStatesCore(type, expandXs, true, false, true, rowFilter,
                false, avoidDrivingActiveOutputs));
            enumerable = enumerable.Concat(GetUnfilteredDriveStatesCore(type, expandXs, true, true, true, rowFilter,
                false, avoidDrivingActiveOutputs));
            // The last variant drives X values on enable control nodes to the value that enables
            // them.
            enumerable = enumerable.Concat(GetUnfilteredDriveStatesCore(type, expandXs, false, false, false,
                rowFilter, true, avoidDrivingActiveOutputs));
        }

        return enumerable;
    }

    /// <summary>
    ///     Gets a list of drive states without checking if they're allowed by the netlist.
    /// </summary>
    /// <param name="type"></param>
    /// <param name="expand"></param>
    /// <param name="driveHiZsWhenGivenOptionNotTo"></param>
    /// <param name="driveHiZsHigh"></param>
    /// <param name="driveXsHigh"></param>
    /// <param name="rowFilter"></param>
    /// <param name="driveXsToEnableValue"></param>
    /// <returns></returns>
    private IEnumerable<DriveState> GetUnfilteredDriveStatesCore(CoverageType type,
        bool expand, bool driveHiZsWhenGivenOptionNotTo,
        bool driveHiZsHigh, bool driveXsHigh, Func<int, bool> rowFilter, bool driveXsToEnableValue,
        bool avoidDrivingPower)
    {
        // Builds candidate drive states for each row the filter accepts, deciding node by node
        // whether to drive, read or skip its net; a row can yield several states when X expansion
        // doubles them. The flags choose how HiZ and X rows are driven and whether power or ground
        // nets are driven.
        var avoidDrivingUnknownAndAgainstConstantNets = type == CoverageType.ConnectionTest;
        System.Collections.ObjectModel.ReadOnlyCollection<ILogicBlockNode> nodes = m_lb.Nodes;
        for (var rowIndex = 0; rowIndex < m_truthTableRowCount; rowIndex++)
        {
            if (!rowFilter(rowIndex))
            {
                continue;
            }

            var driveStates = new List<DriveState>();
            var skip = false;
            for (var nodeIndex = 0; nodeIndex < m_nodeCount; nodeIndex++)
            {
                ILogicBlockNode node = nodes[nodeIndex];
                NCNetBase net = node.LogicBlockRelevantNet;
                TTPinVal value = m_lb.GetTTValue(rowIndex, nodeIndex);
                bool isActiveOutput = value.IsActiveOutput();
                // Only connection tests count nets that are unpredictable under the relaxed flag;
                // an unpredictable node that is an active output in this row rules out the row,
                // otherwise the node is simply left out.
                if (IsUnpredictableAndShouldNotBeDriven(net, !avoidDrivingUnknownAndAgainstConstantNets))
                {
                    if (isActiveOutput)
                    {
                        skip = true;
                        break;
                    }

                    continue;
                }

                bool isWritable = IsNetWriteable(net);
                bool isPowerGround = net.IsPowerGround;
                // A row whose value fights a constant-valued net, or needs an input that cannot be
                // applied, is dropped for connection tests.
                if (avoidDrivingUnknownAndAgainstConstantNets && ConflictsWithConstantValue(value, net.ConstantValue,
                        isWritable, isPowerGround))
                {
                    skip = true;
                    break;
                }

                bool isActiveInput = value.IsActiveInput();
                // An active input on a power or ground net, or on a pulled net JTAG cannot write,
                // has to match what the net already sits at, or the row cannot occur.
                if (isActiveInput && (isPowerGround
                                      || (!isWritable && net
                                              .FloatValue != FloatValue
                                              .None))
                   )
                {
                    if (ConflictsWithPower(value, net.Category) || ConflictsWithFloatValue(value, net.FloatValue))
                    {
                        skip = true;
                        break;
                    }
                }

                // Writeable nets that the block does not drive in this row get a drive entry; the
                // remaining cases fall to reading below.
                if (isWritable && !isActiveOutput)
                {
                    if (isPowerGround)
                    {
                        // Power and ground nets are driven to their own level unless
                        // avoidDrivingPower is set, in which case they are only read, and only
                        // when readable.
                        if (!avoidDrivingPower)
                        {
                            AddNetStateToAllDriveStates(driveStates,
                                new NetState(net, true, net.Category == NetCategory.Power));
                        }
                        else if (IsNetReadable(net))
                        {
                            AddNetStateToAllDriveStates(driveStates,
                                new NetState(net, false, false));
                        }
                    }
                    else if (isActiveInput)
                    {
                        // When the wanted input matches the pull and the net is not always driven,
                        // the first flag is false, leaving the pull to supply the level; otherwise
                        // the net is driven to the input value.
                        bool sameDirectionAsFloatValue = SameDirectionAsFloatValue(value, net.FloatValue) &&
                                                         !AlwaysDrivenByJtagOrExternal(net);
                        AddNetStateToAllDriveStates(driveStates,
                            new NetState(net, !sameDirectionAsFloatValue, value == TTPinVal.ActiveInput1));
                    }
                    else
                    {
                        // In connection tests a constant-valued net is driven to its constant and
                        // the row value is not consulted.
                        if (avoidDrivingUnknownAndAgainstConstantNets && DriveToContstantValues(driveStates, net))
                        {
                            continue;
                        }

                        // Only Unknown and Z values add an entry here; any other value adds
                        // nothing for this node.
                        switch (value)
                        {
                            case TTPinVal.Unknown:
                            {
                                // With expansion, an X feeding an active input of some bottom
                                // block is tried both low and high, doubling the states built so
                                // far for this row.
                                if (expand && HasActiveInputOnBottomBlock(rowIndex, node))
                                {
                                    AddExpandedXNetStatesToDriveStates(driveStates,
                                        new[]
                                        {
                                            new NetState(net, true, false),
                                            new NetState(net, true, true)
                                        });
                                }
                                else if (driveXsToEnableValue && m_lb.EnableControlNodes.Keys.Contains(node))
                                {
                                    // The block's enable value for the node decides the drive
                                    // level; anything other than Zero or One throws, since an
                                    // enable control node must have one.
                                    TTPinVal and = m_lb.DetermineEnableValue(node);
                                    switch (and)
                                    {
                                        case TTPinVal.Zero:
                                            AddNetStateToAllDriveStates(driveStates,
                                                new NetState(net, true, false));
                                            break;
                                        case TTPinVal.One:
                                            AddNetStateToAllDriveStates(driveStates,
                                                new NetState(net, true, true));
                                            break;
                                        default:
                                            throw new TestCoverageAnalysisException(
                                                "Enable value not determined for supposed enable control node");
                                    }
                                }
                                else
                                {
                                    // Without expansion or an enable value, the X is driven to the
                                    // level chosen by the variant.
                                    AddNetStateToAllDriveStates(driveStates,
                                        new NetState(net, true, driveXsHigh));
                                }

                                break;
                            }
                            case TTPinVal.Z:
                            {
                                // A HiZ on a net that is not always driven is driven only in
                                // variants that ask for it, and otherwise read if readable; an
                                // always-driven net is driven either way, at the variant's HiZ
                                // level.
                                if (!AlwaysDrivenByJtagOrExternal(net))
                                {
                                    if (driveHiZsWhenGivenOptionNotTo)
                                    {
                                        AddNetStateToAllDriveStates(driveStates,
                                            new NetState(net, true, driveHiZsHigh));
                                    }
                                    else if (IsNetReadable(net))
                                    {
                                        AddNetStateToAllDriveStates(driveStates,
                                            new NetState(net, false, false));
                                    }
                                }
                                else
                                {
                                    AddNetStateToAllDriveStates(driveStates,
                                        new NetState(net, true, driveHiZsHigh));
                                }

                                break;
                            }
                        }
                    }
                }
                else if (IsNetReadable(net))
                {
                    // Readable nets not driven above are read, unless always driven from outside,
                    // where the entry instead drives the level the block outputs; such a net with
                    // any other value gets no entry.
                    if (!AlwaysDrivenByJtagOrExternal(net))
                    {
                        AddNetStateToAllDriveStates(driveStates, new NetState(net, false, false));
                    }
                    else if (value == TTPinVal.ActiveOutput1)
                    {
                        AddNetStateToAllDriveStates(driveStates, new NetState(net, true, true));
                    }
                    else if (value == TTPinVal.ActiveOutput0)
                    {
                        AddNetStateToAllDriveStates(driveStates, new NetState(net, true, false));
                    }
                }
            }

            // A skipped row throws away any partial states built for it.
            if (skip)
            {
                continue;
            }

            foreach (DriveState driveState in driveStates)
            {
                yield return driveState;
            }
        }
    }

    /// <summary>
    /// A non-constant net never conflicts. For a constant 1, an active output of 0 conflicts; so
    /// does any input or Z on a net JTAG cannot write and that is not power or ground; and on a
    /// writeable net, a non-output Zero conflicts.
    /// </summary>
    private bool ConflictsWithConstantValue(TTPinVal value, DriveValue constantValue, bool isWritable,
        bool isPowerGround)
    {
        if (constantValue != DriveValue.One && constantValue != DriveValue.Zero)
        {
            return false;
        }

        if ((constantValue == DriveValue.One && value == TTPinVal.ActiveOutput0) ||
            (constantValue == DriveValue.Zero && value == TTPinVal.ActiveOutput1))
        {
            return true;
        }

        if (!isWritable && !isPowerGround)
        {
            if (value.IsInput() || value == TTPinVal.Z)
            {
                return true;
            }
        }

        return (isWritable && !value.IsActiveOutput()
            && ((constantValue == DriveValue.One && value == TTPinVal.Zero) ||
                (constantValue == DriveValue.Zero && value == TTPinVal.One)));
    }


    /// <summary>
    /// Only an opposing plain One or Zero conflicts; a pulled-high net with value Zero is a
    /// conflict, with One it is not.
    /// </summary>
    private bool ConflictsWithFloatValue(TTPinVal value, FloatValue floatValue)
    {
        return (floatValue == FloatValue.PulledHigh && value == TTPinVal.Zero) ||
               (floatValue == FloatValue.PulledLow && value == TTPinVal.One);
    }

    /// <summary>
    /// A net with no pull never matches, so such inputs are always driven.
    /// </summary>
    private bool SameDirectionAsFloatValue(TTPinVal value, FloatValue floatValue)
    {
        if (floatValue == FloatValue.None)
        {
            return false;
        }

        return (floatValue == FloatValue.PulledHigh && value == TTPinVal.One) ||
               (floatValue == FloatValue.PulledLow && value == TTPinVal.Zero);
    }

    /// <summary>
    /// Power with Zero or ground with One conflicts; every other category never conflicts.
    /// </summary>
    private bool ConflictsWithPower(TTPinVal value, NetCategory netCategory)
    {
        return
            ((netCategory == NetCategory.Power && value == TTPinVal.Zero) ||
             (netCategory == NetCategory.Ground && value == TTPinVal.One));
    }

    /// <summary>
    ///     Creates a drive state for a net with a constant value.
    ///     Returns true if successful, false if the pin is not constant.
    /// </summary>
    private bool DriveToContstantValues(List<DriveState> results, NCNetBase net)
    {
        // Constants other than 0 or 1 return false, so the caller goes on to use the truth-table
        // value.
        switch (net.ConstantValue)
        {
            case DriveValue.One:
                AddNetStateToAllDriveStates(results, new NetState(net, true, true));
                return true;
            case DriveValue.Zero:
                AddNetStateToAllDriveStates(results, new NetState(net, true, false));
                return true;
        }

        return false;
    }

    /// <summary>
    /// The same NetState instance is added to every existing drive state; on an empty list it
    /// starts the first state instead.
    /// </summary>
    private static void AddNetStateToAllDriveStates(List<DriveState> driveStates,
        NetState netState)
    {
        if (driveStates.Count == 0)
        {
            var driveState = new DriveState();
            driveState.AddNetState(netState);
            driveStates.Add(driveState);
        }
        else
        {
            foreach (DriveState driveState in driveStates)
            {
                driveState.AddNetState(netState);
            }
        }
    }

    /// <summary>
    ///     Adds one net state to each existing drive state in driveStates for as many of the net states in netStates as
    ///     possible.
    ///     Also, if driveStates is not empty, adds (netStates.Count - 1) drive states with each of the drive states in
    ///     driveStates.
    /// </summary>
    /// <param name="driveStates"></param>
    /// <param name="netStates"></param>
    private static void AddExpandedXNetStatesToDriveStates(List<DriveState> driveStates,
        NetState[] netStates)
    {
        // With no states yet, each net state starts its own drive state, so two options give two
        // states.
        if (driveStates.Count == 0)
        {
            foreach (NetState netState in netStates)
            {
                var driveState = new DriveState();
                driveState.AddNetState(netState);
                driveStates.Add(driveState);
            }
        }
        else
        {
            // Only the original states are visited. Walking the options from last to first clones
            // each state before option 0 is added to it, so clones never carry option 0. With two
            // states and options [low, high], both get low and two clones get high, giving four.
            int originalCount = driveStates.Count;
            for (var i = 0; i < originalCount; i++)
            {
                DriveState ds = driveStates[i];
                for (var j = netStates.Length - 1; j >= 0; j--)
                {
                    if (j == 0)
                    {
                        ds.AddNetState(netStates[j]);
                    }
                    else
                    {
                        var newDs = new DriveState(ds);
                        newDs.AddNetState(netStates[j]);
                        driveStates.Add(newDs);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The XJEase form also ignores unpredictable nets; note its arguments are passed by position
    /// in the order GetDefiniteOutputValue declares them, where ignoreNonLogicDrive comes before
    /// extraDrivenNode.
    /// </summary>
    public TTPinVal? GetDefiniteOutputValueForXJEase(DriveState driveState, ILogicBlockNode outputNode,
        ILogicBlockNode nodeWithPullToIgnore = null, ExtraDrivenNode extraDrivenNode = null,
        bool ignoreNonLogicDrive = false)
    {
        return GetDefiniteOutputValue(driveState, outputNode, nodeWithPullToIgnore, ignoreNonLogicDrive,
            extraDrivenNode, true);
    }


    /// <summary>
    /// Returns the single level the node surely takes under the drive state (ActiveOutput1,
    /// ActiveOutput0 or Z), or null when the value is unpredictable or more than one outcome is
    /// possible.
    /// </summary>
    public TTPinVal? GetDefiniteOutputValue(DriveState driveState, ILogicBlockNode outputNode,
        ILogicBlockNode nodeWithPullToIgnore = null, bool ignoreNonLogicDrive = false,
        ExtraDrivenNode extraDrivenNode = null, bool ignoreUnpredictableNets = false)
    {
        int nodeIndex = m_lb.GetNodeIndex(outputNode);
        // GetNodeIndex gives a negative index for a node outside the block, which is reported with
        // the block description and node name.
        if (nodeIndex < 0)
        {
            throw new ArgumentException("Logic Block " + m_lb.CompleteBlockString +
                                        " does not contain " + outputNode.DisplayName + ".");
        }

        // Power and ground super nets are fixed, so they answer before any row search.
        if (outputNode.LogicBlockRelevantNet.SuperNet.Category == NetCategory.Power)
        {
            return TTPinVal.ActiveOutput1;
        }

        if (outputNode.LogicBlockRelevantNet.SuperNet.Category == NetCategory.Ground)
        {
            return TTPinVal.ActiveOutput0;
        }

        if (outputNode.LogicBlockRelevantNet.IsUnpredictableAndShouldNotBeDriven(ignoreUnpredictableNets))
        {
            return null;
        }

        // A false return from GetPossibleNodeValues means the result cannot be relied on, so null
        // is returned whatever the flags say.
        bool pulledHigh = GetPossibleNodeValues(driveState, outputNode,
            out bool foundOne, out bool foundZero, out bool foundHiZ,
            true,
            nodeWithPullToIgnore, ignoreUnpredictableNets, ignoreNonLogicDrive, extraDrivenNode);

        if (!pulledHigh)
        {
            return null;
        }

        // Exactly one of the three flags must be set for a definite answer; for example, one and
        // HiZ together give null.
        if (foundOne && !foundZero && !foundHiZ)
        {
            return TTPinVal.ActiveOutput1;
        }

        if (foundZero && !foundOne && !foundHiZ)
        {
            return TTPinVal.ActiveOutput0;
        }

        if (foundHiZ && !foundOne && !foundZero)
        {
            return TTPinVal.Z;
        }

        return null;
    }

    /// <summary>
    /// Sets flags for each level the node can take under the drive state and returns whether that
    /// set can be relied on. Power and ground answer at once, unpredictable nets give false with no
    /// flags, the drive state's own non-logic drive is overlaid, and pulls turn HiZ into a level.
    /// </summary>
    public bool GetPossibleNodeValues(DriveState driveState,
        ILogicBlockNode outputNode,
        out bool foundOne,
        out bool foundZero,
        out bool foundHiZOrInput,
        bool acknowledgePulls = true,
        ILogicBlockNode nodeWithPullToIgnore = null,
        bool ignoreUnpredictableNets = false,
        bool ignoreNonLogicDrive = false,
        ExtraDrivenNode extraDrivenNode = null)
    {
        foundOne = false;
        foundZero = false;
        foundHiZOrInput = false;
        NCNetBase net = outputNode.LogicBlockRelevantNet;
        if (net.Category == NetCategory.Power)
        {
            foundOne = true;
            return true;
        }

        if (net.Category == NetCategory.Ground)
        {
            foundZero = true;
            return true;
        }

        if (net.IsUnpredictableAndShouldNotBeDriven(ignoreUnpredictableNets))
        {
            return false;
        }

        var pulledHigh = GetPossibleNodeValuesCore(driveState, outputNode, out foundOne, out foundZero,
            out foundHiZOrInput,
            nodeWithPullToIgnore, extraDrivenNode, ignoreUnpredictableNets);

        // A drive the state applies without the logic sets the flag for that level and clears HiZ,
        // but keeps levels the logic can drive; logic able to drive 1 with a state driving 0
        // leaves both one and zero set.
        if (!ignoreNonLogicDrive && driveState.NetIsDrivenButNotThroughLogic(outputNode.LogicBlockRelevantNet))
        {
            if (driveState.NetStates.First(s => s.Net.SuperNet == outputNode.LogicBlockRelevantNet.SuperNet)
                .ValueToDrive)
            {
                foundOne = true;
            }
            else
            {
                foundZero = true;
            }

            foundHiZOrInput = false;
        }


        // A pull turns a possible HiZ into its level, except for the node whose pull the caller
        // asked to ignore.
        if (acknowledgePulls && foundHiZOrInput)
        {
            if (!ReferenceEquals(outputNode, nodeWithPullToIgnore))
            {
                if (outputNode.LogicBlockRelevantNet.FloatValue == FloatValue.PulledHigh)
                {
                    foundHiZOrInput = false;
                    foundOne = true;
                }
                else if (outputNode.LogicBlockRelevantNet.FloatValue == FloatValue.PulledLow)
                {
                    foundHiZOrInput = false;
                    foundZero = true;
                }
            }
        }

        // True when the row search found no missing row, or when all three flags end up set.
        return pulledHigh || (foundOne && foundZero && foundHiZOrInput);
    }

    /// <summary>
    /// Collects the node's values over the rows compatible with the drive state and returns false
    /// when some reachable input combination has no matching row. An extra driven node is folded
    /// into a derived drive state first, unless it overrides output and power on a power or ground
    /// net, in which case it is passed to the row search instead.
    /// </summary>
    private bool GetPossibleNodeValuesCore(DriveState driveState, ILogicBlockNode outputNode,
        out bool foundOne, out bool foundZero, out bool foundHiZOrInput,
        ILogicBlockNode nodeWithPullToIgnore,
        ExtraDrivenNode extraDrivenNode = null, bool ignoreUnpredictableNets = false)
    {
        foundOne = false;
        foundZero = false;
        foundHiZOrInput = false;
        if (extraDrivenNode != null
            && (!extraDrivenNode.OverridesOutputValueAndPower
                || !extraDrivenNode.Node.LogicBlockRelevantNet.Category.IsPowerGround()))
        {
            DriveState ds = driveState.WithExtraDrivenNet(m_lb, extraDrivenNode.Node.LogicBlockRelevantNet,
                extraDrivenNode.DriveValue);
            // The derived state carries the extra drive, so the recursion passes no extra node.
            return GetPossibleNodeValuesCore(ds, outputNode, out foundOne, out foundZero, out foundHiZOrInput,
                nodeWithPullToIgnore, null, ignoreUnpredictableNets);
        }

        IEnumerable<int> compatibleRows = GetCompatibleRows(driveState, nodeWithPullToIgnore, extraDrivenNode,
            ignoreUnpredictableNets);

        bool foundMissingRow;
        // Results are cached only for calls with no pull to ignore and no extra node, where the
        // drive state alone fixes the answer; here extraDrivenNode is null, so null is passed on.
        if (nodeWithPullToIgnore == null && extraDrivenNode == null)
        {
            if (ignoreUnpredictableNets)
            {
                if (!m_foundMissingRowWithOnlyDriveStateAndUncategorisedDevicesIgnored
                        .TryGetValue(driveState, out foundMissingRow))
                {
                    foundMissingRow = FoundMissingRowCore(driveState, extraDrivenNode?.Node, compatibleRows,
                        ignoreUnpredictableNets);
                    m_foundMissingRowWithOnlyDriveStateAndUncategorisedDevicesIgnored[driveState] = foundMissingRow;
                }
            }
            else if (!m_foundMissingRowWithOnlyDriveState.TryGetValue(driveState, out foundMissingRow))
            {
                foundMissingRow = FoundMissingRowCore(driveState, extraDrivenNode?.Node, compatibleRows,
                    ignoreUnpredictableNets);
                m_foundMissingRowWithOnlyDriveState[driveState] = foundMissingRow;
            }
        }
        else
        {
            foundMissingRow = FoundMissingRowCore(driveState, extraDrivenNode?.Node, compatibleRows,
                ignoreUnpredictableNets);
        }


        int nodeIndex = m_lb.GetNodeIndex(outputNode);
        // Classifies the node's value in each compatible row: non-outputs count as HiZ or input,
        // and outputs set one or zero.
        foreach (int row in compatibleRows)
        {
            TTPinVal outputValue = m_lb.GetTTValue(row, nodeIndex);
            if (!outputValue.IsActiveOutput())
            {
                foundHiZOrInput = true;
            }
            else if (outputValue == TTPinVal.ActiveOutput1)
            {
                foundOne = true;
            }
            else if (outputValue == TTPinVal.ActiveOutput0)
            {
                foundZero = true;
            }

            // Once every level is possible and a row is missing, the answer is already false, so
            // scanning stops.
            if (foundOne && foundZero && foundHiZOrInput && foundMissingRow)
            {
                return false;
            }
        }

        // With no missing row the result is true even if several levels were found; callers read
        // the flags to judge definiteness.
        return !foundMissingRow;
    }


    /// <summary>
    /// For each compatible row, enumerates every value of the active inputs the drive state leaves
    /// open; if any combination matches no compatible row, a reachable input state is missing from
    /// the table and true is returned.
    /// </summary>
    private bool FoundMissingRowCore(DriveState driveState, ILogicBlockNode extraDrivenNode,
        IEnumerable<int> compatibleRows, bool ignoreUnpredictableNets)
    {
        //If the netlist permits a value to be read/driven, a row must be created to check it.
        //If there is already a row with compatible inputs, this is not necessary, as this row will be exercised anyway.
        foreach (int rowWeAreTryingToPull in compatibleRows)
        {
            TruthTableValue[] rowWeAreTryingToPullCopy =
                m_lb.CopyTruthTableRow(rowWeAreTryingToPull);
            // Works on a copy of the row, since the enumeration writes into its values.
            foreach (TruthTableValue[] newlyCreatableRow in GetRowsWithAllPossibleUncontrolledActiveInputValues(
                         rowWeAreTryingToPullCopy, driveState, extraDrivenNode, ignoreUnpredictableNets))
            {
                if (ContainsRowWithCompatibleInputs(compatibleRows, newlyCreatableRow))
                {
                    continue;
                }

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// A row matches when no column has One where Zero is wanted or Zero where One is wanted; X, Z
    /// and active values never clash here, so the check is loose on purpose.
    /// </summary>
    private bool ContainsRowWithCompatibleInputs(IEnumerable<int> rows, TruthTableValue[] rowToFind)
    {
        foreach (var rowIndex in rows)
        {
            var isMissingRow = false;
            for (var i = 0; i < m_nodeCount; i++)
            {
                TTPinVal existingValue = m_lb.GetTTValue(rowIndex, i);
                TTPinVal wantedValue = rowToFind[i].Value;
                if ((existingValue == TTPinVal.One && wantedValue == TTPinVal.Zero) ||
                    (existingValue == TTPinVal.Zero && wantedValue == TTPinVal.One))
                {
                    isMissingRow = true;
                    break;
                }
            }

            if (!isMissingRow)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Routes to the two drive-state caches when there is no pull to ignore and no extra node,
    /// otherwise computes afresh every time.
    /// </summary>
    private IEnumerable<int> GetCompatibleRows(DriveState driveState,
        ILogicBlockNode nodeWithPullToIgnore = null,
        ExtraDrivenNode extraDrivenNode = null, bool ignoreUnpredictableNets = false)
    {
        if (nodeWithPullToIgnore == null && extraDrivenNode == null)
        {
            if (ignoreUnpredictableNets)
            {
                if (!m_compatibleRowsWithOnlyDriveStateAndUncategorisedDevicesIgnored.TryGetValue(driveState,
                        out IEnumerable<int> results))
                {
                    results = GetCompatibleRowsCore(driveState, nodeWithPullToIgnore, null, ignoreUnpredictableNets);
                    m_compatibleRowsWithOnlyDriveStateAndUncategorisedDevicesIgnored[driveState] = results;
                }

                return results;
            }

            if (!m_compatibleRowsWithOnlyDriveState.TryGetValue(driveState, out IEnumerable<int> results2))
            {
                results2 = GetCompatibleRowsCore(driveState, nodeWithPullToIgnore, extraDrivenNode,
                    ignoreUnpredictableNets);
                m_compatibleRowsWithOnlyDriveState[driveState] = results2;
            }

            return results2;
        }

        return GetCompatibleRowsCore(driveState, nodeWithPullToIgnore, extraDrivenNode, ignoreUnpredictableNets);
    }

    /// <summary>
    /// Lists the rows whose active inputs agree with the drive state, with an optional extra drive,
    /// power and ground levels, and pulls on undriven nets.
    /// </summary>
    private List<int> GetCompatibleRowsCore(DriveState driveState,
        ILogicBlockNode nodeWithPullToIgnore = null,
        ExtraDrivenNode extraDrivenNode = null, bool ignoreUnpredictableNets = false)
    {
        System.Collections.ObjectModel.ReadOnlyCollection<ILogicBlockNode> nodes = m_lb.Nodes;
        List<NetState> outputDriveValues = new(m_nodeCount);

        bool hasExtraDrivenNode = extraDrivenNode != null;
        NCNetBase extraDrivenSuperNet = extraDrivenNode?.Node?.LogicBlockRelevantNet?.SuperNet;

        for (var nodeIndex = 0; nodeIndex < m_nodeCount; nodeIndex++)
        {
            NCNetBase net = nodes[nodeIndex].LogicBlockRelevantNet;
            NetState state = driveState.FindDrivenNetState(net.SuperNet);
            // The extra drive fills in a node with no driven entry, or replaces the entry when it
            // overrides output and power.
            if (hasExtraDrivenNode && (state == null || extraDrivenNode.OverridesOutputValueAndPower) &&
                net.SuperNet == extraDrivenSuperNet)
            {
                outputDriveValues.Add(new NetState(extraDrivenNode.Node.LogicBlockRelevantNet,
                    extraDrivenNode.DriveValue));
            }
            else
            {
                outputDriveValues.Add(state);
            }
        }

        var compatibleRows = new List<int>();
        for (var rowIndex = 0; rowIndex < m_truthTableRowCount; rowIndex++)
        {
            var conflictsWithDriveState = false;
            for (var nodeIndex = 0; nodeIndex < m_nodeCount; nodeIndex++)
            {
                TTPinVal tupVal = m_lb.GetTTValue(rowIndex, nodeIndex);
                // Only columns that are active inputs in the row constrain it; outputs and other
                // values are free.
                if (!tupVal.IsActiveInput())
                {
                    continue;
                }

                ILogicBlockNode node = nodes[nodeIndex];
                NCNetBase logicBlockNet = node.LogicBlockRelevantNet;
                bool isRowValueOverwrittenByExtraDrivenValueAndPower =
                    hasExtraDrivenNode && extraDrivenNode.OverridesOutputValueAndPower &&
                    extraDrivenSuperNet == logicBlockNet.SuperNet;
                // The power check comes before the unpredictable-net skip, so even ignored nets
                // cannot take an input against power or ground unless the extra drive overrides
                // them.
                if (!isRowValueOverwrittenByExtraDrivenValueAndPower &&
                    ConflictsWithPower(tupVal, logicBlockNet.SuperNet.Category))
                {
                    conflictsWithDriveState = true;
                    break;
                }

                if (logicBlockNet.IsUnpredictableAndShouldNotBeDriven(ignoreUnpredictableNets))
                {
                    continue;
                }

                NetState state = outputDriveValues[nodeIndex];

                // A driven or extra-driven net decides the column by itself; the pull check below
                // applies only to nets with no entry.
                if (state != null)
                {
                    if (state.ConflictsWith(tupVal))
                    {
                        conflictsWithDriveState = true;
                        break;
                    }

                    continue;
                }

                // An undriven pulled net rules out rows needing the opposite level, except on the
                // node whose pull is ignored.
                if (!ReferenceEquals(node, nodeWithPullToIgnore) &&
                    ConflictsWithFloatValue(tupVal, logicBlockNet.FloatValue))
                {
                    conflictsWithDriveState = true;
                    break;
                }
            }

            if (!conflictsWithDriveState)
            {
                compatibleRows.Add(rowIndex);
            }
        }

        return compatibleRows;
    }


    /// <summary>
    /// Finds the active-input columns whose value nothing in the drive state fixes and yields the
    /// input row with every combination of 0 and 1 on them, toggling whole super-net groups
    /// together.
    /// </summary>
    private IEnumerable<TruthTableValue[]> GetRowsWithAllPossibleUncontrolledActiveInputValues(
        TruthTableValue[] inputRow, DriveState driveState,
        ILogicBlockNode extraDrivenNode = null,
        bool ignoreUnpredictableNets = false)
    {
        var columnGroupsWithUnconstrainedActiveInputs = new List<int[]>();
        System.Collections.ObjectModel.ReadOnlyCollection<ILogicBlockNode> nodes = m_lb.Nodes;
        for (var col = 0; col < inputRow.Length; col++)
        {
            if (!inputRow[col].IsActiveInput)
            {
                continue;
            }

            NCNetBase net = nodes[col].LogicBlockRelevantNet;
            // True when the net is unpredictable under the given flag and is not power or ground.
            bool isAllowedToBeDriven = net.IsUnpredictableAndShouldNotBeDriven(ignoreUnpredictableNets) &&
                                       !net.SuperNet.IsPowerGround;
            // A column is left fixed unless the flag above is set or the helper below finds it
            // free.
            if (!isAllowedToBeDriven && !IsGotDirectlyConnectedActiveInputsWhichCommandState(net))
            {
                continue;
            }

            // The whole group of columns on the net's super net is toggled as one, so connected
            // columns never receive different values.
            if (m_connectedNodes.TryGetValue(net.SuperNet, out int[] value))
            {
                columnGroupsWithUnconstrainedActiveInputs.Add(value);
            }
            else
            {
                columnGroupsWithUnconstrainedActiveInputs.Add(new[] { col });
            }
        }

        foreach (TruthTableValue[] newRow
                 in GetRowsWithAllPossibleActiveInputValues(inputRow, columnGroupsWithUnconstrainedActiveInputs))
        {
            yield return newRow;
        }

        // A net counts as free unless it is the extra driven net, is power or ground, has a pull,
        // or is driven by the drive state outside the logic.
        bool IsGotDirectlyConnectedActiveInputsWhichCommandState(NCNetBase net)
        {
            if (extraDrivenNode != null && ReferenceEquals(net.SuperNet, extraDrivenNode.LogicBlockRelevantNet.SuperNet))
            {
                return false;
            }

            if (net.SuperNet.IsPowerGround)
            {
                return false;
            }

            if (net.SuperNet.FloatValue != FloatValue.None)
            {
                return false;
            }

            return !driveState.NetIsDrivenButNotThroughLogic(net);
        }
    }

    /// <summary>
    /// Counts from 0 to 2^n - 1 for n groups, using bit k of the counter as group k's value; with
    /// two groups, counter 2 gives group 0 Zero and group 1 One.
    /// </summary>
    private static IEnumerable<TruthTableValue[]> GetRowsWithAllPossibleActiveInputValues(TruthTableValue[] inputRow,
        List<int[]> columnGroupsWithUnconstrainedActiveInputs)
    {
        //Permute all possible values of uncontrolled input columns and row the results.
        for (var rowIndex = 0; rowIndex < 1 << columnGroupsWithUnconstrainedActiveInputs.Count; rowIndex++)
        {
            // Each combination gets its own copy, so yielded rows do not share values.
            TruthTableValue[] newRow = Copy(inputRow);
            for (var unpulledInputColumnIndex = 0;
                 unpulledInputColumnIndex < columnGroupsWithUnconstrainedActiveInputs.Count;
                 unpulledInputColumnIndex++)
            {
                int[] connectedNodes = columnGroupsWithUnconstrainedActiveInputs[unpulledInputColumnIndex];
                TTPinVal value = (rowIndex & (1 << unpulledInputColumnIndex)) != 0
                    ? TTPinVal.One
                    : TTPinVal.Zero;
                foreach (var connectedNode in connectedNodes)
                {
                    newRow[connectedNode].Value = value;
                }
            }

            yield return newRow;
        }
    }

    /// <summary>
    /// Deep copy of values only, so writing into the result never changes the source row.
    /// </summary>
    private static TruthTableValue[] Copy(TruthTableValue[] input)
    {
        var rtnVal = new TruthTableValue[input.Length];
        for (var i = 0; i < input.Length; i++)
        {
            rtnVal[i] = new TruthTableValue(input[i].Value);
        }

        return rtnVal;
    }

    /// <summary>
    ///     Should the given node be JTAG readable or part of a logic block, and this fault causes an input to change value,
    ///     fault detection will be possible.
    /// </summary>
    /// <param name="faultyBlock"></param>
    /// <param name="driveStates"></param>
    /// <returns></returns>
    public bool FaultWillBeDetected(TestCoverLogicBlock faultyBlock,
        IEnumerable<DriveState> driveStates)
    {
        // A relationship seen in this block that the faulty block does not show, or shows with a
        // different sense, detects the fault.
        foreach (ControlRelationship controlRelationship in ExcercisedObservableControlRelationships)
        {
            bool result = faultyBlock.IsExercisedControlObservable(controlRelationship.DriveStateA,
                controlRelationship.DriveStateB, controlRelationship.ControllingNode,
                controlRelationship.ControlledNode, out bool sameSense);
            if (!result || sameSense != controlRelationship.SameSense)
            {
                return true;
            }
        }

        // Then each readable node is compared, in each drive state, between this block and the
        // faulty one.
        foreach (ILogicBlockNode node in m_lb.Nodes)
        {
            var readsValueZero = false;
            var readsValueOne = false;
            var readsHiZ = false;
            var readsLowImpedance = false;
            // Nets always driven from outside pass through the loop without any comparison.
            bool reportInputsAsDrivingContention = AlwaysDrivenByJtagOrExternal(node.LogicBlockRelevantNet);
            foreach (DriveState driveState in driveStates)
            {
                if (!IsNetReadable(node.LogicBlockRelevantNet))
                {
                    continue;
                }

                TTPinVal? nodeOutput =
                    GetDefiniteOutputValue(driveState, node, ignoreNonLogicDrive: true);

                // States with no definite value on this block are skipped, as are those where the
                // faulty block has none.
                if (!nodeOutput.HasValue)
                {
                    continue;
                }

                //If the node doesn't give us the same definte output value as the faulty node, 
                //we know we can detect the fault.

                TTPinVal? faultyNodeOutput =
                    faultyBlock.GetDefiniteOutputValue(driveState, node, ignoreNonLogicDrive: true);

                if (!faultyNodeOutput.HasValue)
                {
                    //Input to output value, which may hide faults.
                    continue;
                }

                if (!reportInputsAsDrivingContention)
                {
                    // Opposite definite levels in one drive state are detected at once.
                    if ((nodeOutput == TTPinVal.ActiveOutput1 && faultyNodeOutput == TTPinVal.ActiveOutput0) ||
                        (nodeOutput == TTPinVal.ActiveOutput0 && faultyNodeOutput == TTPinVal.ActiveOutput1))
                    {
                        return true;
                    }

                    // A faulty Z where this block gives 1 in one state and 0 in another
                    // accumulates both flags; across states this reveals the difference in
                    // impedance.
                    if (faultyNodeOutput == TTPinVal.Z)
                    {
                        if (nodeOutput == TTPinVal.ActiveOutput1)
                        {
                            readsHiZ = true;
                        }
                        else if (nodeOutput == TTPinVal.ActiveOutput0)
                        {
                            readsLowImpedance = true;
                        }
                    }

                    // Likewise, a Z here where the faulty block reads 1 in one state and 0 in
                    // another detects the fault once both are seen; the flags reset for each node.
                    if (nodeOutput == TTPinVal.Z)
                    {
                        if (faultyNodeOutput == TTPinVal.ActiveOutput1)
                        {
                            readsValueOne = true;
                        }
                        else if (faultyNodeOutput == TTPinVal.ActiveOutput0)
                        {
                            readsValueZero = true;
                        }
                    }

                    if ((readsValueZero && readsValueOne) || (readsHiZ && readsLowImpedance))
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Returns true at the first drive state where the node can be shown at the asked level;
    /// ActiveOutput1 and ActiveOutput0 are the meaningful inputs, and any other value leaves both
    /// drive-state checks false.
    /// </summary>
    public bool NodeIsDrivenToValue(IEnumerable<DriveState> driveStates, ILogicBlockNode node, TTPinVal value)
    {
        foreach (DriveState driveState in driveStates)
        {
            // Pulls are not applied here; they are re-added by hand below for the HiZ-only case.
            bool foundLogicDrivingOne =
                GetPossibleNodeValues(driveState, node, out bool foundOne, out bool foundZero,
                    out bool foundHiZOrInput, false); //Get possible without considering standard pulls.
            if (foundLogicDrivingOne)
            {
                // True when the logic gives only HiZ or input; with a pull-up that counts as logic
                // giving 1, with a pull-down as logic giving 0.
                bool foundOnlyWanted =
                    foundHiZOrInput && !foundOne && !foundZero;
                bool foundOnlyWantedThroughLogic =
                    foundOne && !foundZero && !foundHiZOrInput ||
                    (foundOnlyWanted && node.LogicBlockRelevantNet.FloatValue == FloatValue.PulledHigh);
                bool foundOnlyUnWantedThroughLogic =
                    foundZero && !foundOne && !foundHiZOrInput ||
                    (foundOnlyWanted && node.LogicBlockRelevantNet.FloatValue == FloatValue.PulledLow);

                // For ActiveOutput0 the drive state is asked with flag true and for ActiveOutput1
                // with false, the reverse of the pairing used in the second check below.
                bool driveStateDrivesLogicValue = false;
                switch (value)
                {
                    case TTPinVal.ActiveOutput0:
                        driveStateDrivesLogicValue =
                            driveState.NetIsDrivenToValue(node.LogicBlockRelevantNet, true);
                        break;
                    case TTPinVal.ActiveOutput1:
                        driveStateDrivesLogicValue =
                            driveState.NetIsDrivenToValue(node.LogicBlockRelevantNet, false);
                        break;
                }

                // The logic-only case succeeds when the logic gives just the asked level and the
                // check above is false.
                if ((value == TTPinVal.ActiveOutput1 && foundOnlyWantedThroughLogic) ||
                    (value == TTPinVal.ActiveOutput0 && foundOnlyUnWantedThroughLogic)
                   )
                {
                    if (!driveStateDrivesLogicValue)
                    {
                        return true;
                    }
                }
            }

            var driveStateDrivesValue = false;
            switch (value)
            {
                case TTPinVal.ActiveOutput0:
                    driveStateDrivesValue = driveState.NetIsDrivenToValue(node.LogicBlockRelevantNet, false);
                    break;
                case TTPinVal.ActiveOutput1:
                    driveStateDrivesValue = driveState.NetIsDrivenToValue(node.LogicBlockRelevantNet, true);
                    break;
            }

            // Otherwise succeeds when the logic cannot give the opposite level and the drive state
            // drives the net as asked; the flags from the call above are used even when it
            // returned false.
            if ((value == TTPinVal.ActiveOutput1 && !foundZero || (value == TTPinVal.ActiveOutput0 && !foundOne))
                && driveStateDrivesValue)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Flattens, over all drive states, each output node the node can be read through, paired with
    /// its sense.
    /// </summary>
    public IEnumerable<(DriveState, ILogicBlockNode, bool)> GetWaysOfReadingNode(IEnumerable<DriveState> driveStates,
        ILogicBlockNode nodeToRead, bool extraDrivenNodeOverridesEverything = false)
    {
        foreach (DriveState driveState in driveStates)
        {
            foreach (Tuple<ILogicBlockNode, bool> readingNodes in
                     GetNodesWhichNodeCanBeReadThrough(driveState, nodeToRead, extraDrivenNodeOverridesEverything))
            {
                yield return (driveState, readingNodes.Item1, readingNodes.Item2);
            }
        }
    }

    /// <summary>
    /// Tries every active output node of the block except the node being read.
    /// </summary>
    private IEnumerable<Tuple<ILogicBlockNode, bool>> GetNodesWhichNodeCanBeReadThrough(DriveState driveState,
        ILogicBlockNode nodeToRead, bool extraDrivenNodeOverridesEverything = false)
    {
        foreach (ILogicBlockNode nodeToReadThourgh in m_lb.ActiveOutputNodes)
        {
            if (ReferenceEquals(nodeToReadThourgh, nodeToRead))
            {
                continue;
            }

            if (NodeCanBeReadThroughNode(driveState, nodeToRead, nodeToReadThourgh, out bool? sense,
                    extraDrivenNodeOverridesEverything))
            {
                // NodeCanBeReadThroughNode always sets the sense when it returns true, so the
                // default is not reached in practice.
                yield return new Tuple<ILogicBlockNode, bool>(nodeToReadThourgh, sense ?? default);
            }
        }
    }

    /// <summary>
    /// Forces the node to read to 1 and then to 0 and checks that the other node follows with
    /// definite, opposite levels. Sense is true when it follows directly and false when inverted; a
    /// Z or undefined result fails.
    /// </summary>
    public bool NodeCanBeReadThroughNode(DriveState driveState, ILogicBlockNode nodeToRead,
        ILogicBlockNode nodeToReadThrough,
        out bool? sense, bool extraDrivenNodeOverridesEverything = false)
    {
        sense = null;
        if (!IsNetReadable(nodeToReadThrough.LogicBlockRelevantNet))
        {
            return false;
        }

        // A node that the drive state drives outside the logic would show that drive, not the
        // forced input.
        if (driveState.NetIsDrivenButNotThroughLogic(nodeToReadThrough.LogicBlockRelevantNet))
        {
            return false;
        }

        var extraDrivenNode1 = new ExtraDrivenNode(nodeToRead, TTPinVal.ActiveInput1,
            extraDrivenNodeOverridesEverything);
        TTPinVal? value1 =
            GetDefiniteOutputValue(driveState, nodeToReadThrough, extraDrivenNode: extraDrivenNode1,
                ignoreUnpredictableNets: true);

        // The 1-forced result must be a definite output; the 0-forced result is only required to
        // be non-null, and the level checks below reject Z.
        if (value1 == null || !value1.Value.IsActiveOutput())
        {
            return false;
        }

        var extraDrivenNode0 = new ExtraDrivenNode(nodeToRead, TTPinVal.ActiveInput0,
            extraDrivenNodeOverridesEverything);
        TTPinVal? value0 =
            GetDefiniteOutputValue(driveState, nodeToReadThrough, extraDrivenNode: extraDrivenNode0,
                ignoreUnpredictableNets: true);

        //If driven with a value0, the node should have a definite output value.
        if (value0 == null)
        {
            return false;
        }

        if (value1 == TTPinVal.ActiveOutput1 && value0 == TTPinVal.ActiveOutput0)
        {
            sense = true;
            return true;
        }

        if (value1 == TTPinVal.ActiveOutput0 && value0 == TTPinVal.ActiveOutput1)
        {
            sense = false;
            return true;
        }

        return false;
    }

    /// <summary>
    ///     Should the given node be JTAG readable or part of a logic block to be exercised and observable.
    /// </summary>
    /// <param name="driveStateA">A driveState with controlledNode declared as the net to read, and the same value as B.</param>
    /// <param name="driveStateB">
    ///     A driveState with controlledNode declared as the net to read, and the same value as A.
    ///     Like a, not required to have a definite output value, as required by GetRowForDriveState.
    /// </param>
    /// <param name="controllingNode"></param>
    /// <param name="controlledNode"></param>
    /// <param name="sameSense"></param>
    /// <param name="nodeWithPullsToIgnore"></param>
    /// <returns></returns>
    public bool IsExercisedControlObservable(DriveState driveStateA, DriveState driveStateB,
        ILogicBlockNode controllingNode, ILogicBlockNode controlledNode, out bool sameSense,
        ILogicBlockNode nodeWithPullsToIgnore = null)
    {
        // Controlling and controlled nodes must differ and both belong to the block, otherwise
        // ArgumentException is thrown.
        if (ReferenceEquals(controllingNode, controlledNode))
        {
            throw new ArgumentException("controlledNode and controllingNode are the same.");
        }

        if (m_lb.GetNodeIndex(controllingNode) < 0)
        {
            throw new ArgumentException("Logic Block does not contain controllingNode.");
        }

        if (m_lb.GetNodeIndex(controlledNode) < 0)
        {
            throw new ArgumentException("Logic Block does not contain controlledNode.");
        }

        sameSense = false;
        // The controlled node must be produced by the logic, not driven by either state, and must
        // be an active output somewhere and readable.
        if (driveStateA.NetIsDrivenButNotThroughLogic(controlledNode.LogicBlockRelevantNet) ||
            driveStateB.NetIsDrivenButNotThroughLogic(controlledNode.LogicBlockRelevantNet))
        {
            return false;
        }

        if (!m_lb.ActiveOutputNodes.Contains(controlledNode))
        {
            return false;
        }

        // The two states must differ only in the value on the controlling net.
        if (!driveStateA.IsSameApartFromValueToDriveOnOneNet(driveStateB,
                controllingNode.LogicBlockRelevantNet))
        {
            return false;
        }

        if (!IsNetReadable(controlledNode.LogicBlockRelevantNet))
        {
            return false;
        }

        NetState netStateA =
            driveStateA.NetStates.First(s => s.Net.SuperNet == controllingNode.LogicBlockRelevantNet.SuperNet);
        NetState netStateB =
            driveStateB.NetStates.First(s => s.Net.SuperNet == controllingNode.LogicBlockRelevantNet.SuperNet);
        // A controlling net that is not logic-driven counts as 1 only when pulled high; pulled low
        // or unpulled counts as 0.
        bool driveValueA = netStateA.LogicIsDriven
            ? netStateA.ValueToDrive
            : controllingNode.LogicBlockRelevantNet.FloatValue == FloatValue.PulledHigh;
        bool driveValueB = netStateB.LogicIsDriven
            ? netStateB.ValueToDrive
            : controllingNode.LogicBlockRelevantNet.FloatValue == FloatValue.PulledHigh;

        if (driveValueA == driveValueB)
        {
            return false;
        }

        // Passes ignoreNonLogicDrive as true by position, so only the logic's own values decide
        // the result.
        TTPinVal? resultA = GetDefiniteOutputValue(driveStateA, controlledNode, nodeWithPullsToIgnore, true);

        if (resultA == null || !resultA.Value.IsActiveOutput())
        {
            return false;
        }

        TTPinVal? resultB =
            GetDefiniteOutputValue(driveStateB, controlledNode, nodeWithPullsToIgnore, true);
        if (resultB == null)
        {
            return false;
        }

        // Sense is true when the output follows the controlling value; for example, A drives 1 and
        // reads 1 while B drives 0 and reads 0, giving sameSense true.
        if (resultA == TTPinVal.ActiveOutput1 && resultB == TTPinVal.ActiveOutput0)
        {
            sameSense = driveValueA;
            return true;
        }

        if (resultA == TTPinVal.ActiveOutput0 && resultB == TTPinVal.ActiveOutput1)
        {
            sameSense = !driveValueA;
            return true;
        }

        return false;
    }

    /// <summary>
    /// For each writeable logic node, turns the candidate row pairs into pairs of real
    /// connection-test drive states and yields every pair shown to be an exercised, observable
    /// control.
    /// </summary>
    private IEnumerable<ControlRelationship> GetExcercisedObservableControlRelationships()
    {
        System.Collections.ObjectModel.ReadOnlyCollection<ILogicBlockNode> nodes = m_lb.Nodes;
        var driveStateCache = new Dictionary<int, List<DriveState>>();

        foreach (ILogicBlockNode controlProbeNode in nodes)
        {
            // Only logic nets JTAG can write can act as controllers.
            if (controlProbeNode.LogicBlockRelevantNet.Category != NetCategory.Logic ||
                !IsNetWriteable(controlProbeNode.LogicBlockRelevantNet))
            {
                continue;
            }

            //We don't care about readable probe nodes, as long as there are two that give different values, one of which is an active output
            List<PossibleControlRelationship> possibleObservableControlRelationships =
                GetPossibleObservableControlRelationships(controlProbeNode).ToList();

            foreach (ILogicBlockNode controlledNode in m_lb.ActiveOutputNodes)
            {
                if (ReferenceEquals(controlProbeNode, controlledNode))
                {
                    continue;
                }

                int controlledIndex = m_lb.GetNodeIndex(controlledNode);
                foreach (PossibleControlRelationship possibleObservableControlRelationship in
                         possibleObservableControlRelationships)
                {
                    if (possibleObservableControlRelationship.ControlledNode != controlledIndex)
                    {
                        continue;
                    }

                    // Drive states are generated once per row and reused, since the same row
                    // appears in many candidate pairs.
                    List<DriveState> driveStateA = GetDriveStatesFromCache(possibleObservableControlRelationship.Row1);
                    List<DriveState> driveStateB = GetDriveStatesFromCache(possibleObservableControlRelationship.Row2);
                    foreach (DriveState driveState1 in driveStateA)
                    foreach (DriveState driveState2 in driveStateB)
                    {
                        // Both states must leave the controlling net to the logic before the full
                        // check runs.
                        if ((!driveState1.NetIsDrivenButNotThroughLogic(
                                controlProbeNode.LogicBlockRelevantNet) &&
                             !driveState2.NetIsDrivenButNotThroughLogic(controlProbeNode.LogicBlockRelevantNet)) &&
                            IsExercisedControlObservable(driveState1, driveState2, controlProbeNode,
                                controlledNode, out bool sameSense))
                        {
                            yield return new ControlRelationship(driveState1, driveState2, controlProbeNode,
                                controlledNode, sameSense);
                        }
                    }
                }
            }
        }

        List<DriveState> GetDriveStatesFromCache(int row)
        {
            if (!driveStateCache.TryGetValue(row, out List<DriveState> results))
            {
                // Drive states are built for just this row, without X expansion.
                results = GetConnectionTestDriveStates(false,
                    r => r == row).ToList();
                driveStateCache.Add(row, results);
            }

            return results;
        }
    }

    /// <summary>
    /// Uses the drive-state row cache that does not ignore unpredictable nets.
    /// </summary>
    private IEnumerable<NCLogicBlock> GetMaximalSetOfDrivers(
        DriveState driveState, ILogicBlockNode node)
    {
        IEnumerable<int> compatibleRows = GetCompatibleRows(driveState, null, null, false);

        return GetMaximalSetOfDrivers(compatibleRows, node);
    }

    /// <summary>
    /// Union of the bottom blocks driving the node across the given rows; the set removes blocks
    /// seen in several rows.
    /// </summary>
    private IEnumerable<NCLogicBlock> GetMaximalSetOfDrivers(IEnumerable<int> rowIndices,
        ILogicBlockNode node)
    {
        var results = new HashSet<NCLogicBlock>();
        foreach (int index in rowIndices)
        {
            foreach (NCLogicBlock bottomDriver in GetDrivers(index, node))
            {
                results.Add(bottomDriver);
            }
        }

        return results;
    }

    /// <summary>
    /// Yields each bottom block having a row in which the node's super net is an active output and
    /// which the merger finds compatible with this block's row; each block is yielded at most once.
    /// </summary>
    private IEnumerable<NCLogicBlock> GetDrivers(
        int truthTableRowIndex, ILogicBlockNode node)
    {
        TruthTableValue[] truthTableRow = m_lb.CopyTruthTableRow(truthTableRowIndex);
        List<TTPinVal> mergedValues = null;
        foreach (KeyValuePair<NCLogicBlock, LogicBlockMerger> hierarchicBlockMerger in Mergers)
        {
            NCLogicBlock logicBlockToTest = hierarchicBlockMerger.Key;
            LogicBlockMerger merger = hierarchicBlockMerger.Value;

            for (var i = 0; i < logicBlockToTest.NumTruthTableRows; i++)
            {
                TruthTableValue[] truthTableRow2 = logicBlockToTest.CopyTruthTableRow(i);
                int nodeIndex = logicBlockToTest.GetNodeIndexFromNet(node.LogicBlockRelevantNet.SuperNet);

                // A negative index means the bottom block has no node on this net.
                if (nodeIndex < 0 || !truthTableRow2[nodeIndex].IsActiveOutput)
                {
                    continue;
                }


                if (merger.RowPairCompatibleOnAllLinkedNets(truthTableRow,
                        truthTableRow2,
                        out mergedValues))
                {
                    yield return logicBlockToTest;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// True as soon as one bottom block has a compatible row in which the node's super net is an
    /// active input; used to decide whether an X needs expanding.
    /// </summary>
    private bool HasActiveInputOnBottomBlock(int rowIndex, ILogicBlockNode node)
    {
        TruthTableValue[] ourRow = m_lb.CopyTruthTableRow(rowIndex);
        List<TTPinVal> mergedValues = null;

        foreach (KeyValuePair<NCLogicBlock, LogicBlockMerger> hierarchicBlockMerger in Mergers)
        {
            NCLogicBlock logicBlockToTest = hierarchicBlockMerger.Key;
            LogicBlockMerger merger = hierarchicBlockMerger.Value;

            for (var i = 0; i < logicBlockToTest.NumTruthTableRows; i++)
            {
                TruthTableValue[] truthTableRow2 = logicBlockToTest.CopyTruthTableRow(i);

                int nodeIndex = logicBlockToTest.GetNodeIndexFromNet(node.LogicBlockRelevantNet.SuperNet);

                if (nodeIndex < 0 || !truthTableRow2[nodeIndex].IsActiveInput)
                {
                    continue;
                }

                if (merger.RowPairCompatibleOnAllLinkedNets(ourRow,
                        truthTableRow2,
                        out mergedValues))
                {
                    return true;
                }
            }
        }

        return false;
    }


    private bool AlwaysDrivenByJtagOrExternal(NCNetBase net)
    {
        return m_alwaysDrivenByJtagOrExternal.Get(m_profileName, net);
    }

    /// <summary>
    /// A net unpredictable under the strict setting is always excluded; one unpredictable only
    /// under the given flag is excluded unless it is always driven by JTAG or from outside.
    /// </summary>
    private bool IsUnpredictableAndShouldNotBeDriven(NCNetBase net, bool ignoreUnpredictableNets)
    {
        return net.IsUnpredictableAndShouldNotBeDriven(true) ||
               (net.IsUnpredictableAndShouldNotBeDriven(ignoreUnpredictableNets) &&
                !AlwaysDrivenByJtagOrExternal(net));
    }
}
