/*
 * Models one logic gate, or a merged group of gates, as an ordered list of nodes (pins or nets)
 * plus a truth table whose columns line up with those nodes by index. The input, output,
 * bidirectional, enable and direction sets are all derived from the table and cached until
 * ClearCachedValues. Assigning a table through SetTruthTable or DirectSetTruthTable does several
 * steps in order: it strips missing nodes, filters rows for nodes shorted onto one supernet, and
 * checks the row count against the circuit limit. It then calls UpdateConnectedNodes, which
 * registers the block with each node's net and tries to merge it with neighbouring blocks. Merges
 * go through CombineBlocks, which builds a new superblock whose sub-blocks are the merged blocks,
 * so blocks form a graph walked by TopBlocks and BottomBlocks. Destroy undoes this, superblocks
 * first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;

namespace MELMELIA.NetClasses
{
    /// <summary>
    /// Errors are reported through two sources, the Errors collection and the oversize error
    /// container, and Attach subscribes an observer to both.
    /// </summary>
    public class NCLogicBlock : IErrorAndWarningObservable
    {
        /// <summary>
        /// Observers added through Attach; the list's Add result is what Attach returns.
        /// </summary>
        private readonly ErrorAndWarningObserverList m_observers = new ErrorAndWarningObserverList();

        /// <summary>
        /// Node order is the column order of the truth table, and DirectSetTruthTable requires the
        /// counts to match. Entries may be null until AdjustForUnconnectedNodes removes them.
        /// </summary>
        private readonly List<ILogicBlockNode> m_allNodes = new List<ILogicBlockNode>();

        // subBlocks are blocks within this block
        protected List<NCLogicBlock> m_subBlocks = new List<NCLogicBlock>();

        // superBlocks contains blocks that contain this block as a subBlock
        protected List<NCLogicBlock> m_superBlocks = new List<NCLogicBlock>();

        /// <summary>
        /// Lazily built map from each enable control node to the nodes it enables, derived from
        /// EnablePinIndices.
        /// </summary>
        private Dictionary<ILogicBlockNode, List<ILogicBlockNode>> m_calculatedEnNodes;

        /// <summary>
        /// Null before a table is assigned, after AddOverSizeError and after Destroy. Many members
        /// below index into it without a null check, so they need a table to be set.
        /// </summary>
        protected NCTruthTable m_truthTable;

        /// <summary>
        /// Set only through AddDirectionControlNode. While it is non-null, DirectionControlNodes
        /// returns it instead of deriving the map from the truth table.
        /// </summary>
        private Dictionary<ILogicBlockNode, List<ILogicBlockNode>> m_explicitSetDirectionNodes;
        /// <summary>
        /// Cache of the direction map derived from the truth table, used only while no explicit map
        /// has been set.
        /// </summary>
        private Dictionary<ILogicBlockNode, List<ILogicBlockNode>> m_calculatedDirectionNodes;

        /// <summary>
        /// The fields below are lazy caches keyed to the current truth table and node indices;
        /// ClearCachedValues resets all of them except m_blockAndSubBlockEnableControlNodeNets.
        /// </summary>
        private HashSet<ILogicBlockNode> m_cachedInAndActiveOutNodes;
        private HashSet<ILogicBlockNode> m_cachedInputNodes;
        private HashSet<ILogicBlockNode> m_cachedOutputNodes;
        private ReadOnlyCollection<ILogicBlockNode> m_cachedActiveOutputNodes;
        private ReadOnlyCollection<ILogicBlockNode> m_cachedAlwaysActiveAlwaysOutputNodes;
        private HashSet<NCNetBase> m_cachedBlockDirControlNets;
        /// <summary>
        /// Holds the nets (not supernets) of enable control nodes. It is filled on first read,
        /// replaced by CreateBlockAndSubBlockEnableControlNodeNets, and extended by
        /// AddToBlockAndSubBlockEnableControlNodeNets when blocks merge.
        /// </summary>
        private HashSet<NCNetBase> m_blockAndSubBlockEnableControlNodeNets;
        private SortedList<int, List<int>> m_cachedEnablePinIndices;
        /// <summary>
        /// Null means not yet worked out; true or false is the stored answer of BlockComplete.
        /// </summary>
        private bool? m_cachedBlockComplete;

        // combinedOnEnDir is set for a block if it has been combined with another block on an En/Dir pin
        internal bool CombinedOnEnDir;

        // enDirCombineNodes stores all nodes which have caused this block to be created, such that if 
        // another block combines with this block at these nodes, the new combined block becomes only
        // partially valid for direction and en control
        internal HashSet<ILogicBlockNode> EnDirCombineNodes = new HashSet<ILogicBlockNode>();

        /// <summary>
        /// Read-only view of the explicit direction map; it is null when directions come from the
        /// truth table.
        /// </summary>
        internal IReadOnlyDictionary<ILogicBlockNode, List<ILogicBlockNode>> ExplicitSetDirectionNodes => m_explicitSetDirectionNodes;

        internal NCCircuit Circuit => m_circuit;

        /// <summary>
        /// Every block merged into this one, transitively, so that ContainsBlock can answer with
        /// one set lookup.
        /// </summary>
        private readonly HashSet<NCLogicBlock> m_containedBlocks = new HashSet<NCLogicBlock>();

        private NCCircuit m_circuit;
        /// <summary>
        /// Shared across all instances; each new block takes the current value as its Id and
        /// advances it, so Ids start at 0 and increase in creation order.
        /// </summary>
        private static int m_nextId;
        /// <summary>
        /// A non-null Value marks this block as too large to tabulate; CombineBlocks and
        /// MergeOnEnDirPins refuse to merge such blocks.
        /// </summary>
        private readonly ErrorContainer m_oversizeError = new ErrorContainer(null);
        public readonly int Id = m_nextId++;
        internal bool NeedsDestroying;
        internal bool NeedsRecheck;
        internal bool NeedsUpdate;
        /// <summary>
        /// The table as it stood before shorted-node filtering, kept so that
        /// ResetAndCheckTTForShortedNodes can filter again from scratch.
        /// </summary>
        private NCTruthTable m_origTT;

        /// <summary>
        /// The block registers itself with the circuit before storing the reference, so it is known
        /// to the circuit even before any nodes are added.
        /// </summary>
        public NCLogicBlock(NCCircuit cct)
        {
            cct.AddLogicBlock(this);
            m_circuit = cct;
        }

        /// <summary>
        /// Leaves m_circuit unset; AddToCircuit must be called before DirectSetTruthTable gets a
        /// non-null table or before Destroy, because both read m_circuit.
        /// </summary>
        protected internal NCLogicBlock()
        {

        }

        public void AddToCircuit(NCCircuit cct)
        {
            cct.AddLogicBlock(this);
            m_circuit = cct;
        }

        /// <summary>
        /// Requires a truth table; there is no null guard here, unlike NumTruthTableRows.
        /// </summary>
        public string TruthTableKey
        {
            get { return m_truthTable.Key; }
        }

        public bool TestCoverageRecalculationNeeded { get; set; } = true;

        /// <summary>
        /// Supernets found to join two or more of this block's nodes, one entry per shorted pair
        /// found by SafetyCheckTruthTable.
        /// </summary>
        internal List<NCNetBase> ShortedNodes = new List<NCNetBase>();

        internal ObservableErrorsAndWarnings Errors = new ObservableErrorsAndWarnings();

        /// <summary>
        /// The answer is memoised per block in context.SeenBlocks, so repeated visits in one walk
        /// cost one lookup. For each pin in turn, the pin's supernet is classified and its
        /// accessibility worked out, and the first accessible supernet ends the scan with true.
        /// Pins after that one are not evaluated.
        /// </summary>
        internal bool IsJtagAccessible(AccessibilityContext context)
        {
            if (context.SeenBlocks.TryGetValue(this, out var seenBlockHasControl))
                return seenBlockHasControl;
            
            foreach (var pin in Nodes)
            {
                pin.LogicBlockRelevantNet.SuperNet.DetermineNetCategory(context);
                pin.LogicBlockRelevantNet.SuperNet.DetermineNetAccessibility(context);
                if (pin.LogicBlockRelevantNet.SuperNet.IsJtagAccessible)
                {
                    context.SeenBlocks[this] = true;
                    return true;
                }
            }
            context.SeenBlocks[this] = false;
            return false;
        }

        /// <summary>
        /// Each call builds a fresh AccessibilityContext, so memoised results are not shared
        /// between separate calls.
        /// </summary>
        public bool IsJtagAccessible(PendingChecksCollection<NCNetBase> pending)
        {
            return IsJtagAccessible(new AccessibilityContext(pending));
        }

        /// <summary>
        /// Returns 0 rather than throwing when no table is assigned, for example after an oversize
        /// error.
        /// </summary>
        public int NumTruthTableRows
        {
            get
            {
                if (m_truthTable == null)
                {
                    return 0;
                }
                return m_truthTable.NumRows;
            }
        }

        /// <summary>
        /// Walks down to the leaf gates, keeps only the NCPin nodes, and removes pins that appear
        /// in more than one leaf.
        /// </summary>
        [SuppressMessage("ReSharper", "PossibleInvalidCastException")]
        public IEnumerable<NCPin> AllPins {
            get {
                return BottomBlocks.SelectMany(b => b.Nodes).OfType<NCPin>().Distinct();
            }
        }

        public ReadOnlyCollection<NCLogicBlock> SubBlocks
        {
            get { return m_subBlocks.AsReadOnly(); }
        }

        public ReadOnlyCollection<NCLogicBlock> SuperBlocks
        {
            get { return m_superBlocks.AsReadOnly(); }
        }

        /// <summary>
        /// A block with no superblocks is its own top. Otherwise the walk recurses upward, and the
        /// HashSet stops a shared ancestor from being yielded twice. For example, if A sits in both
        /// B and C, and both B and C sit in D, then D is yielded once.
        /// </summary>
        public IEnumerable<NCLogicBlock> TopBlocks
        {
            get
            {
                if (m_superBlocks.Count == 0)
                {
                    yield return this;
                    yield break;
                }
                var yieldedBlocks = new HashSet<NCLogicBlock>();
                foreach (var block in m_superBlocks)
                    foreach (var topBlock in block.TopBlocks)
                        if (!yieldedBlocks.Contains(topBlock))
                        {
                            yieldedBlocks.Add(topBlock);
                            yield return topBlock;
                        }
            }
        }

        /// <summary>
        /// Recurses down to blocks without sub-blocks. Unlike TopBlocks there is no de-duplication,
        /// so a leaf reachable through two sub-blocks is yielded twice.
        /// </summary>
        public IEnumerable<NCLogicBlock> BottomBlocks
        {
            get
            {
                if (m_subBlocks.Count == 0)
                {
                    yield return this;
                    yield break;
                }

                foreach (var block in m_subBlocks)
                    foreach (var bottomBlock in block.BottomBlocks)
                        yield return bottomBlock;
            }
        }

        #region TruthTable and Node access methods

        /// <summary>
        /// A read-only view over the live list, so later node changes show through it.
        /// </summary>
        public ReadOnlyCollection<ILogicBlockNode> Nodes
        {
            get { return m_allNodes.AsReadOnly(); }
        }

        /// <summary>
        /// Pin names in truth-table column order; requires a table.
        /// </summary>
        public IEnumerable<string> NodesTTNames
        {
            get { return m_truthTable.Pins; }
        }

        public string NodesListAsString
        {
            get { return Nodes.Select(n => n.DisplayName).StringJoin(", "); }
        }

        public override string ToString()
        {
            return NodesListAsString;
        }

        public string TruthTableAsString
        {
            get
            {
                return m_truthTable.ToString();
            }
        }

        public string CompleteBlockString
        {
            get
            {
                return GetCompleteBlockString(true);
            }
        }

        /// <summary>
        /// Only the outermost call writes the "combination" header. Nested combined blocks add
        /// nothing of their own and just pass through to their leaves, and each leaf prints "Logic
        /// Gate:" followed by one tab-indented line per node.
        /// </summary>
        private string GetCompleteBlockString(bool first)
        {
            StringBuilder sb = new StringBuilder();

            if (SubBlocks.Count > 0)
            {
                if (first)
                    sb.Append("combination of multiple Logic Gates:\n");

                foreach (var subBlock in SubBlocks)
                {
                    sb.Append(subBlock.GetCompleteBlockString(false));
                }
            }
            else
            {
                sb.Append("Logic Gate:\n");

                foreach (var node in Nodes)
                {
                    sb.AppendFormat("\t" + node.DisplayName + "\n");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Add a node to the list of nodes - this should be done before assigning a truth table as the truth
        /// tables are not dynamic
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public bool AddNode(ILogicBlockNode p)
        {
            if (m_truthTable != null)
                throw new ArgumentOutOfRangeException("Cannot add nodes to blocks after assigning the truth table");

            if (p == null || !m_allNodes.Contains(p))
            {
                m_allNodes.Add(p);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Inserts at a given column position. Unlike the public overload, a duplicate non-null
        /// node throws instead of returning false.
        /// </summary>
        internal void AddNode(ILogicBlockNode p, int index)
        {
            if (m_truthTable != null)
                throw new ArgumentOutOfRangeException("Cannot add nodes to blocks once truth table has been assigned");

            if (!m_allNodes.Contains(p) || p == null)
            {
                m_allNodes.Insert(index, p);
            }
            else
            {
                throw new ArgumentException("node is already in list");
            }
        }

        /// <summary>
        /// Matching happens in two stages. An exact reference match wins. Otherwise the first net
        /// node whose supernet equals p's relevant supernet is returned, so a net that has since
        /// been merged into a larger supernet still finds its column. Pin nodes in the list are
        /// only ever matched exactly. The result is -1 when nothing matches.
        /// </summary>
        public int GetNodeIndex(ILogicBlockNode p)
        {
            // look for exact match first
            int exactMatch = m_allNodes.IndexOf(p);
            if (exactMatch >= 0)
                return exactMatch;
            
            foreach (ILogicBlockNode n in m_allNodes)
            {
                NCNetBase netNode = n as NCNetBase;

                if (netNode != null)
                {
                    if (netNode.SuperNet == p.LogicBlockRelevantNet.SuperNet)
                    {
                        return m_allNodes.IndexOf(n);
                    }
                }
            }

            return -1;
        }

        public ILogicBlockNode GetNode(int index)
        {
            return m_allNodes[index];
        }

        /// <summary>
        /// Unlike GetNodeIndex, this compares the supernet of every node, pins included, and
        /// returns the first column on the same supernet.
        /// </summary>
        public int GetNodeIndexFromNet(NCNetBase n)
        {
            NCNetBase superNet = n.SuperNet;

            foreach (ILogicBlockNode node in m_allNodes)
            {
                NCNetBase superNetNode = node.LogicBlockRelevantNet.SuperNet;

                if (superNetNode == superNet)
                {
                    return m_allNodes.IndexOf(node);
                }
            }
            return -1;
        }

        #endregion

        #region Direction and Enable control

        /// <summary>
        /// Maps the table's input column indices to nodes, skipping null entries, and caches the
        /// result as a set for fast Contains.
        /// </summary>
        internal HashSet<ILogicBlockNode> InputNodes
        {
            get
            {
                if (m_cachedInputNodes != null)
                {
                    return m_cachedInputNodes;
                }

                IEnumerable<ILogicBlockNode> inNodes = m_truthTable.InputPinIndices.Where(index => m_allNodes[index] != null).Select(index => m_allNodes[index]);
                m_cachedInputNodes = new HashSet<ILogicBlockNode>(inNodes);

                return m_cachedInputNodes;

            }
        }

        public IEnumerable<ILogicBlockNode> BlockInputs
        {
            get { return InputNodes; }
        }

        /// <summary>
        /// Same scheme as InputNodes, for the table's output columns.
        /// </summary>
        internal HashSet<ILogicBlockNode> OutputNodes
        {
            get
            {
                if (m_cachedOutputNodes != null)
                {
                    return m_cachedOutputNodes;
                }

                IEnumerable<ILogicBlockNode> outNodes = m_truthTable.OutputPinIndices.Where(index => m_allNodes[index] != null).Select(index => m_allNodes[index]);
                m_cachedOutputNodes = new HashSet<ILogicBlockNode>(outNodes);

                return m_cachedOutputNodes;
            }
        }

        public IEnumerable<ILogicBlockNode> BlockOutputs
        {
            get { return OutputNodes; }
        }

        /// <summary>
        /// Kept as an ordered list rather than a set, so the table's column order is preserved.
        /// </summary>
        public ReadOnlyCollection<ILogicBlockNode> ActiveOutputNodes
        {
            get
            {
                if (m_cachedActiveOutputNodes != null)
                {
                    return m_cachedActiveOutputNodes;
                }

                // this is already filtered to exclude null nodes (stored in NCTruthTable constructor)
                IEnumerable<ILogicBlockNode> actNodes = m_truthTable.ActiveOutputPinIndices.Select(index => m_allNodes[index]);
                m_cachedActiveOutputNodes = actNodes.ToList().AsReadOnly();

                return m_cachedActiveOutputNodes;
            }
        }

        public ReadOnlyCollection<ILogicBlockNode> AlwaysActiveAlwaysOutputNodes
        {
            get
            {
                if (m_cachedAlwaysActiveAlwaysOutputNodes != null)
                {
                    return m_cachedAlwaysActiveAlwaysOutputNodes;
                }

                // this is already filtered to exclude null nodes (stored in NCTruthTable constructor)
                IEnumerable<ILogicBlockNode> actNodes = m_truthTable.AlwaysActiveAlwaysOutputPinIndices.Select(index => m_allNodes[index]);
                m_cachedAlwaysActiveAlwaysOutputNodes = actNodes.ToList().AsReadOnly();

                return m_cachedAlwaysActiveAlwaysOutputNodes;
            }
        }

        /// <summary>
        /// Nodes that are both inputs and active outputs in the table. The cache is always a set,
        /// empty when there are none.
        /// </summary>
        internal HashSet<ILogicBlockNode> InOutNodes
        {
            get
            {
                if (m_cachedInAndActiveOutNodes != null)
                {
                    return m_cachedInAndActiveOutNodes;
                }

                IEnumerable<ILogicBlockNode> inOutNodes = m_truthTable.InOutPinIndices.Where(index => m_allNodes[index] != null).Select(index => m_allNodes[index]);
                m_cachedInAndActiveOutNodes = inOutNodes.Any() ? new HashSet<ILogicBlockNode>(inOutNodes) : new HashSet<ILogicBlockNode>();

                return m_cachedInAndActiveOutNodes;
            }
        }

        public IEnumerable<ILogicBlockNode> BlockIONodes
        {
            get { return InOutNodes; }
        }

        public bool BlockIONodesContains(ILogicBlockNode node)
        {
            return InOutNodes.Contains(node);
        }

        public int BlockIONodesCount
        {
            get { return InOutNodes.Count; }
        }

        /// <summary>
        /// An explicit map set by AddDirectionControlNode wins. Otherwise the map is built from the
        /// table's direction pin indices, which map a control column to the columns it steers. For
        /// example, {2: [0, 1]} becomes Nodes[2] → [Nodes[0], Nodes[1]]. With no nodes, a new
        /// uncached empty map is returned. The cached dictionary itself is handed out, so a caller
        /// that changes it changes the cache.
        /// </summary>
        public Dictionary<ILogicBlockNode, List<ILogicBlockNode>> DirectionControlNodes
        {
            get
            {
                // If dictionary m_explicitSetDirectionNodes is null then assume the NCDirControl logic block behaviour is in use
                if (m_explicitSetDirectionNodes == null)
                {
                    if (m_calculatedDirectionNodes != null)
                    {
                        return m_calculatedDirectionNodes;
                    }

                    if (Nodes.Count == 0)
                    {
                        return new Dictionary<ILogicBlockNode, List<ILogicBlockNode>>();
                    }

                    m_calculatedDirectionNodes = new Dictionary<ILogicBlockNode, List<ILogicBlockNode>>();

                    // return list of nodes controlling direction of signals
                    SortedList<int, List<int>> directionPins = m_truthTable.GetDirectionPinIndices();

                    foreach (int controlPinIndex in directionPins.Keys)
                    {
                        List<ILogicBlockNode> values = new List<ILogicBlockNode>();

                        foreach (int pinIndex in directionPins[controlPinIndex])
                        {
                            values.Add(Nodes[pinIndex]);
                        }

                        m_calculatedDirectionNodes.Add(Nodes[controlPinIndex], values);
                    }

                    return m_calculatedDirectionNodes;
                }
                
                return m_explicitSetDirectionNodes;
            }
        }

        /// <summary>
        /// Dictionary.Add throws if the node is already a key. After the first call,
        /// DirectionControlNodes stops consulting the truth table for this block.
        /// </summary>
        internal void AddDirectionControlNode(ILogicBlockNode node, List<ILogicBlockNode> controlledNodes)
        {
            // Explicit set direction nodes are not calculated from the Truth Table but set by specific logic blocks - 
            // namely NCDirControl
            if (m_explicitSetDirectionNodes == null)
                m_explicitSetDirectionNodes = new Dictionary<ILogicBlockNode, List<ILogicBlockNode>>();

            m_explicitSetDirectionNodes.Add(node, controlledNodes);
        }

        /// <summary>
        /// Built like the derived direction map but from EnablePinIndices, so it requires a truth
        /// table. It maps each enable control node to the nodes it enables.
        /// </summary>
        public Dictionary<ILogicBlockNode, List<ILogicBlockNode>> EnableControlNodes
        {
            get
            {
                if (m_calculatedEnNodes != null)
                {
                    return m_calculatedEnNodes;
                }

                m_calculatedEnNodes = new Dictionary<ILogicBlockNode, List<ILogicBlockNode>>();

                SortedList<int, List<int>> enablePins = EnablePinIndices;

                foreach (int controlPinIndex in enablePins.Keys)
                {
                    List<ILogicBlockNode> values = new List<ILogicBlockNode>();

                    foreach (int pinIndex in enablePins[controlPinIndex])
                    {
                        values.Add(Nodes[pinIndex]);
                    }

                    m_calculatedEnNodes.Add(Nodes[controlPinIndex], values);
                }

                return m_calculatedEnNodes;
            }
        }

        /// <summary>
        /// Caches the table's enable pin map on first read; it is cleared with the other caches.
        /// </summary>
        private SortedList<int, List<int>> EnablePinIndices
        { 
             get { return m_cachedEnablePinIndices ?? (m_cachedEnablePinIndices = m_truthTable.GetEnablePinIndices()); }
        }
        #endregion

        /// <summary>
        /// Both containment checks must pass, so node order and repeats are ignored and a net
        /// counts as present when its supernet is. For example, blocks [A, B] and [B, A, A] are
        /// equivalent.
        /// </summary>
        internal bool HasEquivalentNodeSet(NCLogicBlock otherBlock)
        {
            return ContainsAllNodesOrSupernetsFromBlock(otherBlock) && otherBlock.ContainsAllNodesOrSupernetsFromBlock(this);
        }

        /// <summary>
        /// Every node of otherBlock must be either one of this block's nodes or on the supernet of
        /// one of them.
        /// </summary>
        private bool ContainsAllNodesOrSupernetsFromBlock(NCLogicBlock otherBlock)
        {
            IEnumerable<NCNetBase> nodeSuperNets = Nodes.Select(x => x.LogicBlockRelevantNet.SuperNet);
            HashSet<ILogicBlockNode> nodeHashSet = new HashSet<ILogicBlockNode>(Nodes);
            HashSet<NCNetBase> superNetHashSet = new HashSet<NCNetBase>(nodeSuperNets);

            foreach (ILogicBlockNode node in otherBlock.Nodes)
            {
                bool nodeThis = nodeHashSet.Contains(node);
                bool superNetThis = superNetHashSet.Contains(node.LogicBlockRelevantNet.SuperNet);

                if (!nodeThis && !superNetThis) 
                    return false;
            }

            return true;
        }

        #region Truth Table Analysis

        public TTPinVal DetermineOutputDirectionValue(ILogicBlockNode n, ILogicBlockNode cn)
        {
            // The indexer throws KeyNotFoundException when n is not a direction control node,
            // before the null check is reached.
            List<ILogicBlockNode> controlledNodes = DirectionControlNodes[n];

            if (controlledNodes == null)
                throw new ArgumentException("Node provided is not direction control for specified controlled node");
            if (!controlledNodes.Contains(cn))
                throw new ArgumentException("Direction node does not control node specified");

            // Reads n's value from the first row in which cn actively drives, which is taken as
            // the control level that makes cn an output.
            int cnRow = FindRowWithActiveOutput(cn);

            if (cnRow >= 0)
            {
                int pinIndex = GetNodeIndex(n);
                if (pinIndex >= 0)
                {
                    return m_truthTable[cnRow, pinIndex].Value;
                }
            }
            throw new ArgumentException("Direction node does not control node specified");
        }

        /// <summary>
        /// Groups rows by their pattern of output flags across all pins. The given row is always in
        /// its own group. The method reports whether the column is Hi, Lo or X (which counts as
        /// both) in any row of that group. Other values set neither flag.
        /// </summary>
        public void DetermineInputsForOneInOutCombination(out bool high, out bool low, int row, int column)
        {
            high = false;
            low = false;

            if (row < 0 || row >= m_truthTable.NumRows)
                throw new ArgumentException("row invalid");
            if (column < 0 || column >= m_truthTable.NumPins)
                throw new ArgumentException("column invalid");

            for (int i = 0; i < m_truthTable.NumRows; i++)
            {
                if (i != row)
                {
                    bool different = false;
                    for (int j = 0; j < m_truthTable.NumPins; j++)
                    {
                        // A single differing output flag on any pin removes row i from the group.
                        if (m_truthTable[row, j].IsOutput != m_truthTable[i, j].IsOutput)
                        {
                            different = true;
                        }
                    }
                    if (different)
                    {
                        continue;
                    }
                }
                if (m_truthTable[i, column].Value == TTPinVal.Hi)
                {
                    high = true;
                }
                else if (m_truthTable[i, column].Value == TTPinVal.Lo)
                {
                    low = true;
                }
                else if (m_truthTable[i, column].Value == TTPinVal.X)
                {
                    high = true;
                    low = true;
                }
            }
        }

        // returns true if node should be considered to be outputing
        public bool DetermineInOutStateOfNode(List<ILogicBlockNode> controlNodesList, List<bool> controlNodeValuesList, ILogicBlockNode controlledNode)
        {
            if (controlNodesList.Count == 0)
                throw new ArgumentException("Empty directionControlNodes list");
            if (controlNodesList.Count != controlNodeValuesList.Count)
                throw new ArgumentException("Mismatch between lists");

            // convert lists into indices
            List<int> controlIndexList = new List<int>();

            foreach (ILogicBlockNode node in controlNodesList)
            {
                int index = GetNodeIndex(node);

                if (index == -1)
                    throw new ArgumentException("controlNodesList contains invalid node");

                controlIndexList.Add(index);
            }

            int controlledIndex = GetNodeIndex(controlledNode);

            if (controlledIndex == -1)
                throw new ArgumentException("controlledNode is invalid node");

            int xRow = -1;
            int rowWithDir = -1; // in case of X searching down, we need to record the row where the control has a determined direction

            for (int rowLoopCount = 0; rowLoopCount < m_truthTable.NumRows; rowLoopCount++)
            {
                bool test = true;

                for (int controlLoopCount = 0; controlLoopCount < controlNodeValuesList.Count; controlLoopCount++)
                {
                    if (m_truthTable[rowLoopCount, controlIndexList[controlLoopCount]].Value == TTPinVal.Lo && controlNodeValuesList[controlLoopCount])
                        test = false;
                    else if (m_truthTable[rowLoopCount, controlIndexList[controlLoopCount]].Value == TTPinVal.Hi && !controlNodeValuesList[controlLoopCount])
                        test = false;
                    else if (m_truthTable[rowLoopCount, controlIndexList[controlLoopCount]].Value == TTPinVal.X)
                    {
                        // An X control column disqualifies the row but is remembered. xRow ends up
                        // as the last row with X in any control column, whether or not the other
                        // controls agree.
                        test = false;
                        xRow = rowLoopCount;
                    }
                }

                if (test)
                {
                    if (m_truthTable[rowLoopCount, controlledIndex].IsActiveOutput)
                        return true;
                    if (m_truthTable[rowLoopCount, controlledIndex].IsActiveInput)
                        rowWithDir = rowLoopCount;
                }
            }

            // This fallback applies only when no agreeing row made the controlled node an active
            // input. Example: wanted [true], row 0 has control X with the node driving, and no row
            // has Hi → true.
            if (xRow != -1 && rowWithDir == -1 && m_truthTable[xRow, controlledIndex].IsActiveOutput)
                return true;

            return false;
        }

        /// <summary>
        /// The enable node is looked up in EnableControlNodes, which throws when n is not a key.
        /// Only the first enabled node is used, and the first row where it actively drives gives
        /// n's enabling level. The opposite of that level is returned.
        /// </summary>
        public TTPinVal DetermineDisableValue(ILogicBlockNode n)
        {
            List<ILogicBlockNode> enControlNodes = EnableControlNodes[n];

            if (enControlNodes.Count > 0)
            {
                int cnRow = FindRowWithActiveOutput(enControlNodes[0]);  // Assume that only one enable node for now

                if (cnRow >= 0)
                {
                    int pinIndex = GetNodeIndex(n);
                    return m_truthTable[cnRow, pinIndex].OppositeInputValue;
                }
            }
            throw new ArgumentException("Node provided does not appear to be an enable pin");
        }

        /// <summary>
        /// Same lookup as DetermineDisableValue, but returns the enable pin's value itself from the
        /// row where the first enabled node actively drives.
        /// </summary>
        public TTPinVal DetermineEnableValue(ILogicBlockNode n)
        {
            List<ILogicBlockNode> enControlNodes = EnableControlNodes[n];

            if (enControlNodes.Count > 0)
            {
                int cnRow = FindRowWithActiveOutput(enControlNodes[0]);  // Assume that only one enable node for now

                if (cnRow >= 0)
                {
                    int pinIndex = GetNodeIndex(n);
                    return m_truthTable[cnRow, pinIndex].Value;
                }
            }
            throw new ArgumentException("Node provided does not appear to be an enable pin");
        }

        /// <summary>
        /// Returns the first row in which the node is an active output, or -1 when there is none or
        /// the node is not found.
        /// </summary>
        private int FindRowWithActiveOutput(ILogicBlockNode nodeSpecified)
        {
            int cnRow = -1;

            int cnIndex = GetNodeIndex(nodeSpecified);

            if (cnIndex == -1)
                return -1;

            for (int rowLoopCount = 0; rowLoopCount < m_truthTable.NumRows; rowLoopCount++)
            {
                if (m_truthTable[rowLoopCount, cnIndex].IsActiveOutput)
                {
                    cnRow = rowLoopCount;
                    break;
                }
            }

            return cnRow;
        }

        /// <summary>
        /// These four helpers share one pattern: rowIndices is an empty list when the node is not
        /// found, and otherwise the truth table fills it with the rows that match.
        /// </summary>
        public bool CanNodeOutputHigh(ILogicBlockNode node, out List<int> rowIndices)
        {
            rowIndices = new List<int>();
            int pinIndex = GetNodeIndex(node);
            if (pinIndex == -1)
            {
                return false;
            }

            return m_truthTable.PinCanOutputHigh(pinIndex, out rowIndices);
        }

        public bool CanNodeOutputLow(ILogicBlockNode node, out List<int> rowIndices)
        {
            rowIndices = new List<int>();

            int pinIndex = GetNodeIndex(node);
            if (pinIndex == -1)
            {
                return false;
            }

            return m_truthTable.PinCanOutputLow(pinIndex, out rowIndices);
        }

        public bool CanNodeInputHigh(ILogicBlockNode node, out List<int> rowIndices)
        {
            rowIndices = new List<int>();

            int pinIndex = GetNodeIndex(node);
            if (pinIndex == -1)
            {
                return false;
            }

            return m_truthTable.PinCanInputHigh(pinIndex, out rowIndices);
        }

        public bool CanNodeInputLow(ILogicBlockNode node, out List<int> rowIndices)
        {
            rowIndices = new List<int>();

            int pinIndex = GetNodeIndex(node);
            if (pinIndex == -1)
            {
                return false;
            }

            return m_truthTable.PinCanInputLow(pinIndex, out rowIndices);
        }

        /// <summary>
        /// Only the upper row bound is checked here; a negative rowIndex reaches the table indexer.
        /// </summary>
        public bool GetNodeValueFromRowIndex(ILogicBlockNode node, int rowIndex, out TruthTableValue val)
        {
            val = null;

            if (rowIndex >= m_truthTable.NumRows)
            {
                return false;
            }

            int pinIndex = GetNodeIndex(node);
            if (pinIndex == -1)
            {
                return false;
            }

            val = m_truthTable[rowIndex, pinIndex];

            return true;
        }

        #endregion

        #region Logic block registration with nets

        /// <summary>
        /// For each column, the pin's direction at this block is worked out, and the net's entry
        /// for this block is reconciled to it. The net's direction-control and enable-control lists
        /// are then brought into step. After that, any superblocks are destroyed, because merged
        /// results may no longer hold, and a new round of merging starts.
        /// </summary>
        internal void UpdateConnectedNodes()
        {
            // Register all nodes with NCNet that know about block
            for (int i = 0; i < Nodes.Count; i++)
            {
                NCNetBase net = Nodes[i].LogicBlockRelevantNet;

                NCLogicBlockIOType pinDirAtThisBlock = NCLogicBlockIOType.NotCalculated;
                bool newEntry = true;

                // Without a table the type stays NotCalculated, and no new entry is added to the
                // net. An existing entry of another type is still removed.
                if (m_truthTable == null)
                {
                    newEntry = false; // if we have no truth table then we cannot know what nodes the block will end up controlling
                }
                else
                {
                    // The classification is BiDir when the column is both an input and an active
                    // output, Input when it is an input, and Output otherwise.
                    if (m_truthTable.PinIsInAndActiveOut(i))
                    {
                        pinDirAtThisBlock = NCLogicBlockIOType.BiDir;
                    }
                    else if (m_truthTable.PinIsInput(i))
                    {
                        pinDirAtThisBlock = !m_truthTable.PinIsOutput(i) ? NCLogicBlockIOType.Input : NCLogicBlockIOType.Input;
                    }
                    else
                    {
                        pinDirAtThisBlock = NCLogicBlockIOType.Output;
                    }
                }

                // The loop breaks straight after RemoveLogicBlock, so the collection being
                // enumerated is not read again after it has been changed.
                foreach (var lb in net.LogicBlocks)
                {
                    if (lb.Key == this)
                    {
                        if (lb.Value != pinDirAtThisBlock)
                        {
                            net.RemoveLogicBlock(lb.Key);
                        }
                        else
                        {
                            newEntry = false;
                        }
                        break;
                    }
                }

                // A stale entry removed above leaves newEntry true, so the entry is re-added with
                // the current type.
                if (newEntry)
                {
                    net.AddLogicBlock(this, pinDirAtThisBlock);
                }

                // keep separate mapping of what nets are controlling direction / enable of logic blocks
                if (m_truthTable != null && DirectionControlNodes.ContainsKey(Nodes[i]))
                {
                    if (!net.DirControlLogicBlocks.Contains(this))
                        net.AddDirControlLogicBlock(this);
                }
                else
                {
                    // may be different status for the controlling nodes so need to remove from list
                    if (net.DirControlLogicBlocks.Contains(this))
                        net.RemoveDirControlLogicBlock(this);
                }

                if (m_truthTable != null && EnablePinIndices.ContainsKey(i))
                {
                    if (!net.EnableControlLogicBlocks.Contains(this))
                        net.AddEnableControlLogicBlock(this);
                }
                else
                {
                    // may be different status for the controlling nodes so need to remove from list
                    if (net.EnableControlLogicBlocks.Contains(this))
                        net.RemoveEnableControlLogicBlock(this);
                }
            }

            // need to delete any superBlocks before this block can be combined with other blocks
            if (SuperBlocks.Count > 0)
            {
                // Copied first, because each superblock's Destroy removes itself from
                // m_superBlocks during the loop.
                List<NCLogicBlock> blocksToRemove = new List<NCLogicBlock>(m_superBlocks);

                foreach (NCLogicBlock block in blocksToRemove)
                    block.Destroy();
            }

            if (SuperBlocks.Count == 0)
            {
                RecursivelyMergeBlocks();
            }
        }

        /// <summary>
        /// The first pass merges with blocks that share a supernet through ordinary signal links.
        /// MergeOnEnDirPins then handles links through enable and direction pins. The method
        /// returns true with no table, and returns false as soon as a merged block reports an
        /// oversize error, which stops further merging. superNetHash stops the same neighbour from
        /// being combined twice in one pass.
        /// </summary>
        private bool RecursivelyMergeBlocks()
        {
            if (m_truthTable == null)
                return true;

            HashSet<NCLogicBlock> superNetHash = new HashSet<NCLogicBlock>();

            foreach (ILogicBlockNode node in Nodes)
            {
                List<KeyValuePair<NCLogicBlock, NCLogicBlockIOType>> blockList = node.LogicBlockRelevantNet.SuperNet.LogicBlocks.ToList();

                foreach (KeyValuePair<NCLogicBlock, NCLogicBlockIOType> lbPair in blockList)
                {
                    // explicitly check pin subtype as we don't want VCC, PullUp etc to attract other blocks
                    // we can combine if one block controls the enable but we are sure there are no nodes beyond the local pin that are not enable controlling

                    if (lbPair.Key != null && lbPair.Key != this)
                    {
                        // The && operators bind before ||. Merging is allowed when neither block
                        // has superblocks. It is also allowed when the other block has no
                        // superblock (or its first superblock enable-controls this net), the other
                        // block does not enable-control this net, and this block does.
                        if (SuperBlocks.Count <= 0 && lbPair.Key.SuperBlocks.Count <= 0 ||
                            (lbPair.Key.SuperBlocks.Count <= 0 || lbPair.Key.SuperBlocks[0].BlockAndSubBlockEnableControlNodeNets.Contains(node.LogicBlockRelevantNet)) &&
                            !lbPair.Key.BlockAndSubBlockEnableControlNodeNets.Contains(node.LogicBlockRelevantNet) && BlockAndSubBlockEnableControlNodeNets.Contains(node.LogicBlockRelevantNet))
                        {
                            // When both blocks were already combined on en/dir pins, every shared
                            // link must be bidirectional on both sides.
                            if (!CombinedOnEnDir || !lbPair.Key.CombinedOnEnDir || AllLinksBidirOnBothBlocks(this, lbPair.Key))
                            {
                                NCLogicBlockIOType pinIOType = GetIOTypeForNode(node);
                                // This skips only the case where both sides have the same one-way
                                // type, such as two inputs or two outputs on the net.
                                if (lbPair.Value == NCLogicBlockIOType.BiDir || pinIOType == NCLogicBlockIOType.BiDir || pinIOType != lbPair.Value)
                                {
                                    if (!ContainsBlock(lbPair.Key))
                                    {
                                        if (!superNetHash.Contains(lbPair.Key))
                                        {
                                            // Links where the other block controls direction or
                                            // enable through this supernet are left to
                                            // MergeOnEnDirPins.
                                            if (!node.LogicBlockRelevantNet.SuperNet.DirControlLogicBlocks.Contains(lbPair.Key)
                                             && !node.LogicBlockRelevantNet.SuperNet.EnableControlLogicBlocks.Contains(lbPair.Key))
                                            {
                                                superNetHash.Add(lbPair.Key);
                                                NCLogicBlock addedBlock = CombineBlocks(this, lbPair.Key);

                                                if (addedBlock != null && addedBlock.ContainsOverSizeError)
                                                    return false;
                                            }
                                        }
                                    }
                                }    
                            }
                        }
                    }
                }
            }

            return MergeOnEnDirPins();
        }

        /// <summary>
        /// Every pair of nodes sharing a supernet must be an in-out column on both blocks. Blocks
        /// with no shared supernet pass vacuously.
        /// </summary>
        private static bool AllLinksBidirOnBothBlocks(NCLogicBlock blockA, NCLogicBlock blockB)
        {
            foreach (var bOneNode in blockA.Nodes)
                foreach(var bTwoNode in blockB.Nodes)
                    if(bOneNode.LogicBlockRelevantNet.SuperNet == bTwoNode.LogicBlockRelevantNet.SuperNet)
                        if (!blockA.m_truthTable.InOutPinIndices.Contains(blockA.GetNodeIndex(bOneNode)) || !blockB.m_truthTable.InOutPinIndices.Contains(blockB.GetNodeIndex(bTwoNode)))
                            return false;

            return true;
        }

        /// <summary>
        /// Merges that pass true to CombineBlocks, so the resulting child is marked as combined on
        /// an en/dir pin. A merge happens in one of two cases. In the first, this node is one of
        /// this block's own enable or direction controls. In the second, the other block controls
        /// enable or direction through this supernet, the net is not power or ground, and neither
        /// block is already part of a block containing the other.
        /// </summary>
        private bool MergeOnEnDirPins()
        {
            foreach (ILogicBlockNode node in Nodes)
            {
                List<KeyValuePair<NCLogicBlock, NCLogicBlockIOType>> blockList = node.LogicBlockRelevantNet.SuperNet.LogicBlocks.ToList();
                NCLogicBlockIOType pinIOType = GetIOTypeForNode(node);

                foreach (KeyValuePair<NCLogicBlock, NCLogicBlockIOType> lbPair in blockList)
                {
                    if (this != lbPair.Key && m_truthTable != null && lbPair.Key != null)
                    {
                        // True when the other block has at least one superblock whose
                        // CombinedOnEnDir is false; such neighbours are skipped below.
                        bool superBlockCombinedOnEnDir = lbPair.Key.SuperBlocks.Where(b => !b.CombinedOnEnDir).Any();

                        if (!CombinedOnEnDir || !lbPair.Key.CombinedOnEnDir)
                        {
                            // Unlike the first pass, a neighbour registered as BiDir is not enough
                            // by itself; this node must be BiDir or differ in type.
                            if (pinIOType == NCLogicBlockIOType.BiDir || pinIOType != lbPair.Value)
                            {
                                if (!superBlockCombinedOnEnDir)
                                {
                                    // This is to avoid instances where a block is combined with partner block and all of those nodes are linked to other blocks through "Direction" pins.
                                    // Those direction links are irrelevant when they are already part of the combined block.
                                    if (lbPair.Key != this && lbPair.Key.m_oversizeError.Value == null)
                                    {
                                        bool combine = false;

                                        if (!ContainsBlock(lbPair.Key))
                                        {
                                            if (EnableControlNodes.ContainsKey(node) || DirectionControlNodes.ContainsKey(node))
                                            {
                                                if (lbPair.Key.BlockIsPartOfBlockContaining(this)) {
                                                    continue; // maybe don't need to merge as other has already included this block
                                                }

                                                // In the first case the merge happens when the
                                                // neighbour has no superblocks, or when none of its
                                                // superblocks is a plain finished one (no oversize
                                                // error, no enable or direction controls, and not
                                                // combined on en/dir).
                                                bool superBlockNotCompleted = true;

                                                foreach (var parentSuperBlock in lbPair.Key.SuperBlocks) {

                                                    if (   parentSuperBlock.m_oversizeError.Value == null
                                                        && parentSuperBlock.EnableControlNodes.Count == 0
                                                        && parentSuperBlock.DirectionControlNodes.Count == 0
                                                        && !parentSuperBlock.CombinedOnEnDir)
                                                    {
                                                        superBlockNotCompleted = false;
                                                    }
                                                }

                                                if (lbPair.Key.SuperBlocks.Count == 0 | superBlockNotCompleted)
                                                    combine = true;
                                            }
                                            else if (node.LogicBlockRelevantNet.SuperNet.EnableControlLogicBlocks.Contains(lbPair.Key) ||
                                                     node.LogicBlockRelevantNet.SuperNet.DirControlLogicBlocks.Contains(lbPair.Key))
                                            {
                                                if (node.LogicBlockRelevantNet.IsPowerGround || BlockIsPartOfBlockContaining(lbPair.Key) || lbPair.Key.BlockIsPartOfBlockContaining(this)) {
                                                    continue; // maybe don't need to merge as other has already included this block
                                                }
                                                combine = true;
                                            }
                                        }

                                        if (combine)
                                        {
                                            NCLogicBlock addedBlock = CombineBlocks(this, lbPair.Key, true);

                                            if (addedBlock != null && addedBlock.ContainsOverSizeError)
                                                return false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Net nodes are always treated as BiDir. A pin is Input, Output or BiDir by its table
        /// membership, and a pin in neither set falls through to Output.
        /// </summary>
        private NCLogicBlockIOType GetIOTypeForNode(ILogicBlockNode n)
        {
            bool isInput = false;
            bool isOutput = false;

            if (InputNodes.Contains(n) || n is NCNetBase)
            {
                isInput = true;
            }
            if (OutputNodes.Contains(n) || n is NCNetBase)
            {
                isOutput = true;
            }

            if (isInput && isOutput)
            {
                return NCLogicBlockIOType.BiDir;
            }
            if (isInput)
            {
                return NCLogicBlockIOType.Input;
            }
            return NCLogicBlockIOType.Output;
        }

        /// <summary>
        /// Without superblocks, only this block's own contained set is checked. Otherwise the
        /// answer is true if any top block above this one contains b.
        /// </summary>
        private bool BlockIsPartOfBlockContaining(NCLogicBlock b)
        {
            if (SuperBlocks.Count == 0)
                return ContainsBlock(b);

            bool partOfBlock = false;
            foreach (var block in TopBlocks)
                if (block.ContainsBlock(b))
                {
                    partOfBlock = true;
                }

            return partOfBlock;
        }

        /// <summary>
        /// Swaps a net node for its new supernet in the same column and moves any explicit
        /// direction key with it. Lists of controlled nodes are not rewritten, and caches are left
        /// for the caller to clear.
        /// </summary>
        internal void UpdateNode(ILogicBlockNode n, NCSuperNet newNet)
        {
            if (n is NCNetBase)
            {
                int index = GetNodeIndex(n);
                m_allNodes[index] = (ILogicBlockNode)newNet;

                // change dictionary to reference correct net
                if (m_explicitSetDirectionNodes != null && m_explicitSetDirectionNodes.ContainsKey(n))
                {
                    m_explicitSetDirectionNodes.Add((ILogicBlockNode)newNet, m_explicitSetDirectionNodes[n]);
                    m_explicitSetDirectionNodes.Remove(n);
                }
            }
            else
            {
                throw new IndexOutOfRangeException("can only update NCNetBase nodes in NCLogicBlock");
            }
        }

        /// <summary>
        /// Caches and errors are cleared before the check, so an error raised by
        /// SafetyCheckTruthTable for an empty table survives. Filtering restarts from the
        /// unfiltered table, so shorts that no longer exist stop removing rows.
        /// </summary>
        internal void ResetAndCheckTTForShortedNodes()
        {
            ClearCachedValues();
            ClearErrors();

            ShortedNodes.Clear();
            m_truthTable = m_origTT;
            SafetyCheckTruthTable();
        }

        #endregion

        #region Registration checks and error display

        public void MarkBlockCompleteDirty()
        {
            m_cachedBlockComplete = null;
        }

        /// <summary>
        /// A block is incomplete if it has no table or sits inside a superblock. Otherwise, every
        /// other top-level, unrelated block on a non-power supernet of this block must be linked in
        /// one of three ways. Both sides may have the same one-way type, the two blocks may share a
        /// direction control, or they may share an enable control. The first failure caches false;
        /// passing every check caches true.
        /// </summary>
        public bool BlockComplete
        {
            get
            {
                if (m_cachedBlockComplete != null)
                {
                    return m_cachedBlockComplete.Value;
                }

                if (m_truthTable == null)
                {
                    m_cachedBlockComplete = false;
                    return false;
                }

                if (SuperBlocks.Count > 0)
                {
                    m_cachedBlockComplete = false;
                    return false;
                }

                foreach (ILogicBlockNode node in Nodes)
                {
                    NCNetBase net = node.LogicBlockRelevantNet.SuperNet;

                    if (!net.IsPowerGround)
                    {
                        foreach (KeyValuePair<NCLogicBlock, NCLogicBlockIOType> pair in net.LogicBlocks)
                        {
                            NCLogicBlock lb = pair.Key;

                            if (lb.SuperBlocks.Count <= 0 && lb != this && !ContainsBlock(lb) && !lb.ContainsBlock(this))
                            {
                                bool blockComplete = false;

                                NCLogicBlockIOType pinIOType = NCLogicBlockIOType.NotCalculated;
                                // Bidirectional nodes keep NotCalculated, so for them only a
                                // shared control can make the link complete.
                                if (!InOutNodes.Contains(node))
                                {
                                    if (InputNodes.Contains(node))
                                        pinIOType = NCLogicBlockIOType.Input;
                                    else if (OutputNodes.Contains(node))
                                        pinIOType = NCLogicBlockIOType.Output;
                                } 

                                if (pair.Value == pinIOType && pair.Value != NCLogicBlockIOType.BiDir && pair.Value != NCLogicBlockIOType.NotCalculated) { blockComplete = true; }
                                if (!blockComplete && CommonDirControlExists(lb)) { blockComplete = true; }
                                if (!blockComplete && CommonEnControlExists(lb)) { blockComplete = true; }

                                if (!blockComplete)
                                {
                                    m_cachedBlockComplete = false;
                                    return false;
                                }
                            }
                        }
                    }
                } 

                // we are complete - don't bother to check internal signals like enable/dir as IsComplete should have already
                m_cachedBlockComplete = true;
                return true;
            }
        }

        /// <summary>
        /// Stores each enable control node's relevant net as is, not its supernet.
        /// CommonEnControlExists therefore also compares supernets.
        /// </summary>
        private HashSet<NCNetBase> BlockAndSubBlockEnableControlNodeNets
        {
            get
            {
                if (m_blockAndSubBlockEnableControlNodeNets == null)
                {
                    m_blockAndSubBlockEnableControlNodeNets = new HashSet<NCNetBase>();

                    foreach (ILogicBlockNode node in EnableControlNodes.Keys)
                    {
                        m_blockAndSubBlockEnableControlNodeNets.Add(node.LogicBlockRelevantNet);
                    }
                }

                return m_blockAndSubBlockEnableControlNodeNets;
            }
        }

        /// <summary>
        /// Unlike the enable set, this stores supernets, so CommonDirControlExists needs only a
        /// direct lookup.
        /// </summary>
        private HashSet<NCNetBase> BlockDirControlNodeNets
        {
            get
            {
                if (m_cachedBlockDirControlNets != null)
                {
                    return m_cachedBlockDirControlNets;
                }

                m_cachedBlockDirControlNets = new HashSet<NCNetBase>();

                foreach (ILogicBlockNode node in DirectionControlNodes.Keys)
                {
                    m_cachedBlockDirControlNets.Add(node.LogicBlockRelevantNet.SuperNet);
                }

                return m_cachedBlockDirControlNets;
            }
        }

        internal void ClearCachedValues()
        {
            m_calculatedEnNodes = null;
            m_calculatedDirectionNodes = null;
            m_cachedInAndActiveOutNodes = null;
            m_cachedInputNodes = null;
            m_cachedOutputNodes = null;
            m_cachedActiveOutputNodes = null;
            m_cachedAlwaysActiveAlwaysOutputNodes = null;
            m_cachedBlockDirControlNets = null;
            m_cachedBlockComplete = null;
            m_cachedEnablePinIndices = null;
        }

        /// <summary>
        /// True when both blocks have an enable control on the same net, either directly or after
        /// reducing both nets to their supernets.
        /// </summary>
        internal bool CommonEnControlExists(NCLogicBlock bk)
        {
            HashSet<NCNetBase> netsThis = BlockAndSubBlockEnableControlNodeNets;
            HashSet<NCNetBase> netsThat = bk.BlockAndSubBlockEnableControlNodeNets;

            foreach (NCNetBase net in netsThis)
            {
                if (netsThat.Contains(net))
                    return true;

                foreach(var net2 in netsThat)
                {
                    if (net.SuperNet == net2.SuperNet)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Both sets hold supernets, so one lookup per entry is enough.
        /// </summary>
        internal bool CommonDirControlExists(NCLogicBlock bk)
        {
            HashSet<NCNetBase> netsThis = BlockDirControlNodeNets;
            HashSet<NCNetBase> netsThat = bk.BlockDirControlNodeNets;

            foreach (NCNetBase net in netsThis)
            {
                if (netsThat.Contains(net))
                    return true;
            }

            return false;
        }

        private bool ContainsBlock(NCLogicBlock b)
        {
            return m_containedBlocks.Contains(b);
        }

        /// <summary>
        /// True when this block carries the oversize error or any superblock does, checked
        /// recursively upward.
        /// </summary>
        internal bool ContainsOverSizeError
        {
            get
            {
                if (m_oversizeError.Value != null)
                {
                    return true;
                }
                foreach (NCLogicBlock subBlock in SuperBlocks)
                {
                    if (subBlock.ContainsOverSizeError)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Net-to-block error links are kept while an oversize error applies, so those nets stay
        /// flagged and CombineBlocks keeps refusing them.
        /// </summary>
        private void ClearErrors()
        {
            Errors.ClearErrors();

            // break error associations for this block and nodes if no oversize issues
            if (!ContainsOverSizeError)
            {
                foreach (var node in Nodes)
                    if(node != null)
                       node.LogicBlockRelevantNet.ErrorBlocks.Remove(this);
            }
        }

        /// <summary>
        /// Every non-null node's net records this block in ErrorBlocks; CombineBlocks then refuses
        /// any merge touching those nets.
        /// </summary>
        internal void AddError(FormattableString subMessage)
        {
            FormattableString msg = FormattableMessage.Construct($"Error on {(SubBlocks.Count > 0 ? "Combined " : "")}Logic block consisting of {NodesListAsString}: ", subMessage);
            Error error = new Error(msg) { Screens = new[] { ScreenId.LogicFiles} };
            Errors.Add(error);

            foreach (ILogicBlockNode node in Nodes)
            {
                if(node != null) // may have nulls in node list
                    node.LogicBlockRelevantNet.ErrorBlocks.Add(this);
            }
        }

        /// <summary>
        /// Dropping the truth table makes NumTruthTableRows 0 and CopyTruthTableRow return null;
        /// members that read the table without a null check will fail on this block.
        /// </summary>
        private void AddOverSizeError()
        {
            m_circuit.OversizeBlocks.Add(this);

            foreach (ILogicBlockNode node in Nodes) {
                node.LogicBlockRelevantNet.ErrorBlocks.Add(this);
            }

            m_oversizeError.Value = new Error($"Logic too complicated: Cannot construct truth table for {CompleteBlockString}") { Screens = new[] { ScreenId.LogicFiles } };
            m_truthTable = null;
        }

        /// <summary>
        /// Clears the net error links and the error value; the circuit's OversizeBlocks list is
        /// left as it is.
        /// </summary>
        private void RemoveOverSizeError()
        {
            foreach (var node in Nodes)
                node.LogicBlockRelevantNet.ErrorBlocks.Remove(this);

            m_oversizeError.Value = null;
        }

        /// <summary>
        /// Each cell is rebuilt from its Value alone, so changes to the returned array do not reach
        /// the block's table.
        /// </summary>
        public TruthTableValue[] CopyTruthTableRow(int index)
        {
            if (m_truthTable == null)
            {
                return null;
            }

            TruthTableValue[] originalRow = m_truthTable.GetRow(index);
            int size = originalRow.Length;
            TruthTableValue[] newTTV = new TruthTableValue[size];

            for (int i = 0; i < size; i++)
                newTTV[i] = new TruthTableValue(originalRow[i].Value);

            return newTTV;
        }

        public TTPinVal GetTTValue(int row, int col)
        {
            return m_truthTable.GetTTValue(row, col);
        }

        // This is used by NCManual to allow outside manipulation of truth table values outside of this class
        // prefer to use this method rather than CopyTruthTableRow as it avoids copying the row
        public void RunFuncOnTruthTableRow(int index, Func<int, TruthTableValue, bool> handler)
        {
            m_truthTable?.RunFuncOnRow(index, handler);
        }

        #endregion

        #region truth table checks and assignment

        /// <summary>
        /// Set the truth table for this block container which defines which pins are input, output or bidirectional
        /// Once the truth table has been set, then no more nodes can be added. This method also checks to see if
        /// the nodes are shorted together at this stage
        /// </summary>
        /// <param name="tt">The truth table defining the behaviour of the logic block</param>
        public List<int> SetTruthTable(NCTruthTable tt)
        {
            NCTruthTable newTT = null;
            if (tt != null)
            {
                // we must store a copy because the truth table can change when we check for shorted nodes
                newTT = (NCTruthTable)tt.Clone();
            }
            return DirectSetTruthTable(newTT);
        }

        internal List<int> DirectSetTruthTable(NCTruthTable tt)
        { 
            // The table is stored before the sanity checks, so a table rejected by the exceptions
            // below stays assigned.
            if (tt == null || m_allNodes.Count == tt.Pins.Count)
            {
                m_truthTable = tt;
            }
            else
            {
                throw new LogicBlockSetupException("Truth table has different number of pins to logic block");
            }

            if (tt != null)
            {
                // sanity checks - may need to relax this for simulation
                if (!tt.InputPinIndices.Any() && tt.ActiveOutputPinIndices.Any()) 
                {
                    throw new LogicBlockSetupException("Truth table has outputs but no inputs");
                }
                else if (!tt.OutputPinIndices.Any() && tt.InputPinIndices.Any()) 
                {
                    throw new LogicBlockSetupException("Truth table has inputs but no outputs");
                }

                // When missing inputs are returned, the method returns early: caches are not
                // cleared and the block is not registered with nets.
                List<int> adjustReturnCode = AdjustForUnconnectedNodes();
                if (adjustReturnCode != null)
                    return adjustReturnCode;

                // this needs to be called before UpdateConnectedNodes() as it can result
                // in change in the degree to which these nodes connect
                SafetyCheckTruthTable();
            }

            ClearCachedValues();

            // The row count is checked after shorted-node filtering, which can only remove rows,
            // so the limit applies to the reduced table.
            if (m_truthTable != null && m_truthTable.NumRows > m_circuit.MaxTruthTableRows)
            {
                AddOverSizeError();
                return null;
            }

            UpdateConnectedNodes();

            return null; // operation went well
        }

        /// <summary>
        /// A null node on an input column cannot be handled here, and all such columns are returned
        /// without removing anything. A null on an output column is dropped, together with its pin,
        /// as long as some output node remains. For example, nodes [A, null, C] with column 1 an
        /// input returns [1].
        /// </summary>
        private List<int> AdjustForUnconnectedNodes()
        {
            List<int> missingInputIndices = new List<int>();
            bool hasMissingNode = false;
            bool hasAnOutputNode = false;

            // Check to see if we are returning false because the node is a NCNetBase which is now absent from 
            // the requisite logic block (already have to check it is a NCNetBase to get here)
            int index = -1;
            foreach (ILogicBlockNode node in Nodes)
            {
                index++;
                if (node == null)
                {
                    hasMissingNode = true;
                    if (m_truthTable.InputPinIndices.Contains(index))
                        missingInputIndices.Add(index);

                }
                else
                    if (OutputNodes.Contains(node))
                        hasAnOutputNode = true;
            }
            if (missingInputIndices.Count > 0)
                return missingInputIndices;
            // Only reached when the missing nodes are outputs or non-inputs; without a single real
            // output the block has nothing to drive.
            if (hasMissingNode && !hasAnOutputNode)
                throw new InvalidOperationException("Unable to create block - missing nodes: no output nodes found in netlist");

            // build truth table missing removed nodes from the requisite logic block
            for (int nodeIndex = 0; nodeIndex < m_allNodes.Count; nodeIndex++)
            {
                ILogicBlockNode node = m_allNodes[nodeIndex];
                if (node == null)
                {
                    string nodeName = m_truthTable.Pins[nodeIndex];
                    m_allNodes.RemoveAt(nodeIndex);
                    m_truthTable.RemovePin(nodeName);
                    // Steps back so the entry that has shifted into this position is examined too.
                    nodeIndex--;
                }
            }

            return null;            // missing nodes have been successfully removed
        }

        /// <summary>
        /// The current table is recorded as the original before any filtering. For each pair of
        /// nodes on the same supernet, a clone is filtered: conflicting rows are dropped, and an X
        /// cell takes its partner's value. For example, (Hi, Lo) is dropped and (X, Lo) becomes
        /// (Lo, Lo).
        /// </summary>
        private void SafetyCheckTruthTable()
        {
            m_origTT = m_truthTable;

            // check for shorted nodes / iterate in simple case
            List<ILogicBlockNode> nodeList = m_allNodes;
            for (int n1Index = 0; n1Index < nodeList.Count; n1Index++)
            {
                ILogicBlockNode n1 = nodeList[n1Index];
                for (int n2Index = n1Index + 1; n2Index < nodeList.Count; n2Index++)
                {
                    ILogicBlockNode n2 = nodeList[n2Index];
                    
                    NCNetBase n1SuperNet = n1.LogicBlockRelevantNet.SuperNet;
                    NCNetBase n2SuperNet = n2.LogicBlockRelevantNet.SuperNet;
                    
                    if (n1SuperNet == n2SuperNet)
                    {
                        // check truth table for n1, n2
                        NCTruthTable ttCopy = (NCTruthTable)m_truthTable.Clone();
                        for (int rowIndex = 0; rowIndex < ttCopy.NumRows; rowIndex++)
                        {
                            TruthTableValue[] row = ttCopy.GetRow(rowIndex);
                            if (row[n1Index].ConflictsValueWith(row[n2Index]))
                            {
                                ttCopy.RemoveTruthTableRow(rowIndex);
                                // The row was removed, so the same index now holds the next row.
                                rowIndex--;
                            }
                            else if (row[n1Index].Value != row[n2Index].Value)
                            {
                                if (row[n1Index].Value == TTPinVal.X)
                                {
                                    ttCopy[rowIndex, n1Index] = new TruthTableValue(row[n2Index].Value);
                                }
                                else if (row[n2Index].Value == TTPinVal.X)
                                {
                                    ttCopy[rowIndex, n2Index] = new TruthTableValue(row[n1Index].Value);
                                }
                            }
                        }
                        m_truthTable = ttCopy;
                        // Added once per shorted pair, so three nodes on one supernet add it three
                        // times.
                        ShortedNodes.Add(n1SuperNet);
                    }
                }
            }

            // Errors seen with some AVR'ss - nodes are all shorted together
            // by power so block should not be complicated at all
            if (m_truthTable.NumRows == 0)
            {
                AddError($"No valid states available in truthtable");
            }
        }

        private TruthTableValue[] GetTruthTableRow(int index)
        {
            if (m_truthTable != null)
            {
                return m_truthTable.GetRow(index);
            }

            return null;
        }

        public List<TruthTableValue[]> MatchTruthTableOutputs(TruthTableValue[] wantedVals)
        {
            return m_truthTable.MatchTruthTableValues(wantedVals);
        }

        /// <summary>
        /// Collects, for each node on the supernet of netToCheck, the rows where that node's column
        /// is Hi_Z. With two nodes on that supernet, a row can be added twice.
        /// </summary>
        public List<TruthTableValue[]> GetHighZRows(NCNetBase netToCheck)
        {
            List<TruthTableValue[]> retVals = new List<TruthTableValue[]>();

            foreach (var node in m_allNodes)
            {
                if (node.LogicBlockRelevantNet.SuperNet == netToCheck.SuperNet)
                {
                    int tristateNodeColumn = GetNodeIndex(node);

                    for (int rowCount = 0; rowCount < NumTruthTableRows; rowCount++)
                    {
                        TruthTableValue[] row = m_truthTable.GetRow(rowCount);
                        if (row[tristateNodeColumn].Value == TTPinVal.Hi_Z)
                        {
                            retVals.Add(row);
                        }
                    }
                }
            }

            return retVals;
        }

        // Checks to make sure that all pins which the block can output are reachable based on a) the nodeTypes passed and b) the other combinations which can be output
        // by the block
        public bool BothOutputValuesAvailable(ILogicBlockNode node, NetCategory category)
        {
            int nodeIndex = GetNodeIndex(node);
            List<int> seenOutputHigh = new List<int>();
            List<int> seenOutputLow = new List<int>();
            TTPinVal outputPinVoltage = category == NetCategory.Power ? TTPinVal.Hi : TTPinVal.Lo;
            for (int rowNum = 0; rowNum < NumTruthTableRows; rowNum++)
            {
                TruthTableValue[] ttRow = GetTruthTableRow(rowNum);

                if (ttRow[nodeIndex].Value == outputPinVoltage || ttRow[nodeIndex].Value == TTPinVal.X)
                {
                    foreach (int outputPin in m_truthTable.OutputPinIndices)
                    {
                        if (ttRow[outputPin].Value == TTPinVal.One)
                        {
                            seenOutputHigh.Add(outputPin);
                        }
                        else if (ttRow[outputPin].Value == TTPinVal.Zero)
                        {
                            seenOutputLow.Add(outputPin);
                        }
                    }
                }
            }

            var external = m_truthTable.OutputPinIndices.Where(iterNode => iterNode != nodeIndex).Where(iterNode => !(seenOutputHigh.Contains(iterNode) && seenOutputLow.Contains(iterNode)));

            return !external.Any();
        }

        #endregion

        /// <summary>
        /// Teardown order matters. Superblocks go first, then error links while Nodes is still
        /// filled, then net registration and sub-block links. The table, nodes and caches are
        /// cleared last, and finally the block is removed from the circuit.
        /// </summary>
        public void Destroy()
        {
            // remove superBlocks
            while (SuperBlocks.Count > 0)
                m_superBlocks[0].Destroy();

            // fix up circuit reporting (can always proceed, even if not explicitly in oversize error list)
            if (m_circuit.OversizeBlocks.Contains(this))
                RemoveOverSizeError();

            ClearErrors();

            // fix up block in nets
            foreach (var node in Nodes)
                if(node != null)
                    node.LogicBlockRelevantNet.RemoveLogicBlock(this);

            m_explicitSetDirectionNodes = null;

            // fix up block in superBlocks
            foreach (var block in m_subBlocks)
            {
                block.m_superBlocks.Remove(this);
            }
            m_subBlocks.Clear();

            m_truthTable = null;

            m_allNodes.Clear();

            ClearCachedValues();

            // remove from circuit
            m_circuit.RemoveLogicBlock(this);
        }

        internal static NCLogicBlock CombineBlocks(NCLogicBlock lbOne, NCLogicBlock lbTwo)
        {
            return CombineBlocks(lbOne, lbTwo, false);
        }

        /// <summary>
        /// Returns null when the merge is refused. That happens when either block has errors, when
        /// both are en/dir-combined without all-bidirectional links, when either is oversize, when
        /// any node's net is in error, when only power or ground nets are shared, or when en/dir
        /// rules forbid the merge. Otherwise LogicBlockMerger builds the combined block.
        /// </summary>
        static NCLogicBlock CombineBlocks(NCLogicBlock lbOne, NCLogicBlock lbTwo, bool setCombinedOnEnDirOnChild)
        {
            // check inputs
            if (lbOne.m_truthTable == null || lbTwo.m_truthTable == null)
                throw new ArgumentException("input blocks must have truth tables assigned");

            if (lbOne.Errors.Errors.Count > 0 || lbTwo.Errors.Errors.Count > 0)
                return null;

            if (lbOne.CombinedOnEnDir && lbTwo.CombinedOnEnDir && !AllLinksBidirOnBothBlocks(lbOne, lbTwo))
                return null;

            if (lbOne.m_oversizeError.Value != null || lbTwo.m_oversizeError.Value != null) {
                return null; // didn't work, error reported already
            }

            IEnumerable<ILogicBlockNode> nodes = lbOne.Nodes.Concat(lbTwo.Nodes);

            if (nodes.Any(n => n.LogicBlockRelevantNet.ErrorBlocks.Count > 0))
                return null;

            // get connected nodes
            ConnectedNodeCollection connectedNodes = new ConnectedNodeCollection(lbOne, lbTwo);

            // All returns true on an empty collection, so no shared nodes in block B also refuses
            // the merge.
            bool allPowerGround = connectedNodes.AllNodesInBlockB.All(k => k.LogicBlockRelevantNet.IsPowerGround);

            if (allPowerGround)
                return null;

            if (EnOrDirPinsPreventBlockMerge(lbOne, lbTwo, connectedNodes))
                return null;

            LogicBlockMerger lbm = new LogicBlockMerger(lbOne, lbTwo, connectedNodes);

            return lbm.SetupNewLogicBlock(setCombinedOnEnDirOnChild);
        }

        /// <summary>
        /// Sets both directions of the link at once, so the sub-block and superblock lists stay in
        /// step.
        /// </summary>
        internal void AddSubBlock(NCLogicBlock subBlock)
        {
            m_subBlocks.Add(subBlock);
            subBlock.m_superBlocks.Add(this);
        }

        /// <summary>
        /// Column indices come from tt but are resolved through this block's Nodes, so tt must
        /// share this block's column order.
        /// </summary>
        internal void CreateBlockAndSubBlockEnableControlNodeNets(NCTruthTable tt)
        {
            m_blockAndSubBlockEnableControlNodeNets = new HashSet<NCNetBase>();
            SortedList<int, List<int>> list = tt.GetEnablePinIndices();

            foreach (int pinIndex in list.Keys)
            {
                m_blockAndSubBlockEnableControlNodeNets.Add(Nodes[pinIndex].LogicBlockRelevantNet);
            }
        }

        /// <summary>
        /// Needs the set to exist already, for example from
        /// CreateBlockAndSubBlockEnableControlNodeNets.
        /// </summary>
        internal void AddToBlockAndSubBlockEnableControlNodeNets(NCLogicBlock otherBlock)
        {
            foreach (NCNetBase net in otherBlock.BlockAndSubBlockEnableControlNodeNets)
                m_blockAndSubBlockEnableControlNodeNets.Add(net);
        }

        /// <summary>
        /// Records only those nodes of otherBlock that are its enable or direction controls.
        /// </summary>
        internal void AddEnDirCombineNodesForBlock(NCLogicBlock otherBlock, IEnumerable<ILogicBlockNode> nodesInOtherBlock)
        {
            foreach (ILogicBlockNode node in nodesInOtherBlock)
            {
                if (otherBlock.DirectionControlNodes.ContainsKey(node) || otherBlock.EnableControlNodes.ContainsKey(node))
                { 
                    EnDirCombineNodes.Add(node);
                }
            }
        }

        internal void AddEnDirCombineNodesFromBlock(NCLogicBlock otherBlock)
        {
            if (otherBlock.CombinedOnEnDir)
                EnDirCombineNodes.AddRange(otherBlock.EnDirCombineNodes);
        }

        /// <summary>
        /// The other block's set is already flattened, so adding it, plus the block itself, keeps
        /// this set transitive.
        /// </summary>
        internal void AddContainedBlocks(NCLogicBlock otherBlock)
        {
            m_containedBlocks.Add(otherBlock);

            if (otherBlock.m_containedBlocks.Count > 0)
                m_containedBlocks.AddRange(otherBlock.m_containedBlocks);
        }

        /// <summary>
        /// Returns true to forbid the merge. There are three checks. The first covers a merge onto
        /// an output that an en/dir-combined block already uses. The second covers blocks that
        /// share an enable control with no ordinary output feeding the link. The third is the
        /// shared sub-block case for two complete two-part blocks.
        /// </summary>
        static bool EnOrDirPinsPreventBlockMerge(NCLogicBlock lbOne, NCLogicBlock lbTwo, ConnectedNodeCollection connectedNodes)
        {
            if (TryingToCombineOntoPreviouslyCombinedEnOrDirPin(lbOne, lbTwo, connectedNodes))
            {
                // Only one side may be en/dir-combined. Any connected node that the other block
                // drives as an output would make a cycle through the en/dir pin, so it forbids the
                // merge.
                if (lbOne.CombinedOnEnDir && !lbTwo.CombinedOnEnDir)
                {
                    // Cycles need to be disallowed when decoupled via en, dir pin...
                    foreach (ILogicBlockNode n in connectedNodes.AllNodesInBlockA)
                        if (lbTwo.OutputNodes.Contains(n))
                            return true;

                    if (!LogicBlockMerger.CheckDirAndEnPinsOKMerge(lbTwo, lbOne, connectedNodes.Reversed))
                    {
                        return true;
                    }
                }
                else if (!lbOne.CombinedOnEnDir && lbTwo.CombinedOnEnDir)
                {
                    foreach (ILogicBlockNode n in connectedNodes.AllNodesInBlockB)
                        if (lbOne.OutputNodes.Contains(n))
                            return true;

                    if (!LogicBlockMerger.CheckDirAndEnPinsOKMerge(lbOne, lbTwo, connectedNodes))
                    {
                        return true;
                    }
                }
                else
                {
                    // Both blocks are en/dir-combined here, so the merge is forbidden outright.
                    return true;
                }
            }

            if (lbOne.CommonEnControlExists(lbTwo))
            {
                bool clashFound = false;
                // A clash is an output of one block landing on a connected node of the other whose
                // supernet is not one of the first block's enable control nets. If there is no
                // clash in either direction, the shared enable alone links the blocks, and the
                // merge is refused.
                foreach (ILogicBlockNode n in connectedNodes.AllNodesInBlockA)
                {
                    foreach (ILogicBlockNode m in lbTwo.OutputNodes)
                    {
                        if (m.LogicBlockRelevantNet.SuperNet == n.LogicBlockRelevantNet.SuperNet)
                        {
                            bool found = false;
                            foreach (NCNetBase k in lbTwo.BlockAndSubBlockEnableControlNodeNets)
                            {
                                if (k.SuperNet == m.LogicBlockRelevantNet.SuperNet)
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if (!found)
                            {
                                clashFound = true;
                            }
                        }
                    }
                }
                if (!clashFound)
                {
                    foreach (ILogicBlockNode n in connectedNodes.AllNodesInBlockB)
                    {
                        foreach (ILogicBlockNode m in lbOne.OutputNodes)
                        {
                            if (m.LogicBlockRelevantNet.SuperNet == n.LogicBlockRelevantNet.SuperNet)
                            {
                                bool found = false;
                                foreach (NCNetBase k in lbOne.BlockAndSubBlockEnableControlNodeNets)
                                {
                                    if (k.SuperNet == m.LogicBlockRelevantNet.SuperNet)
                                    {
                                        found = true;
                                        break;
                                    }
                                }
                                if (!found)
                                {
                                    clashFound = true;
                                }
                            }
                        }
                    }
                }
                if (!clashFound)
                {
                    // no definite block of cct path at this stage
                    return true;
                }
            }

            // need to handle this block in a different way
            if (lbOne.SubBlocks.Count == 2 && lbTwo.SubBlocks.Count == 2 && lbOne.BlockComplete && lbTwo.BlockComplete)
            {
                if (CommonBlockOnCommonEnDirNode(lbOne, lbTwo))
                    return true;
            }
            return false;
        }

        // checks to see if we are merging combined on en dir pin's node into the non-combined block using 
        // non en dir pins
        internal void MarkCombinedOnEnDirIfAllLinkedNodesAreEnDir(ConnectedNodeCollection connectedNodes)
        {    
            bool allLinkedNodesAreEnDir = true;
            foreach (ILogicBlockNode n in connectedNodes.AllNodesInBlockB)
            {
                bool match = false;
                foreach(var enNode in EnDirCombineNodes)
                {
                    if (n.LogicBlockRelevantNet.SuperNet == enNode.LogicBlockRelevantNet.SuperNet)
                        match = true;
                }

                if (!match)
                {
                    allLinkedNodesAreEnDir = false;
                }
            }
            if (allLinkedNodesAreEnDir)
            {
                CombinedOnEnDir = true;
            }
        }

        /// <summary>
        /// Only lbOne is checked when it is combined; lbTwo is looked at only when lbOne is not.
        /// </summary>
        static bool TryingToCombineOntoPreviouslyCombinedEnOrDirPin(NCLogicBlock lbOne, NCLogicBlock lbTwo, ConnectedNodeCollection connectedNodes)
        {
            if (lbOne.CombinedOnEnDir)
            {
                foreach (ILogicBlockNode n in connectedNodes.AllNodesInBlockA)
                    foreach (var enNode in lbOne.EnDirCombineNodes)
                        if (enNode.LogicBlockRelevantNet.SuperNet == n.LogicBlockRelevantNet.SuperNet && lbOne.OutputNodes.Contains(n))
                            return true;
            }
            else if (lbTwo.CombinedOnEnDir)
            {
                foreach (ILogicBlockNode n in connectedNodes.AllNodesInBlockB)
                    foreach (var enNode in lbTwo.EnDirCombineNodes)
                        if (enNode.LogicBlockRelevantNet.SuperNet == n.LogicBlockRelevantNet.SuperNet && lbTwo.OutputNodes.Contains(n))
                            return true;
            }

            return false;
        }

        // we disallow merging the first stage of this if there is an IO node on a subBlock's
        // enable / dir control node - these pins need to be resolved by an orphan (where two
        // subblocks which are not linked get joined by a third pin which uses the above EN or DIR
        static bool CommonBlockOnCommonEnDirNode(NCLogicBlock lbOne, NCLogicBlock lbTwo)
        {
            int subBlockOneCommon = -1, subBlockTwoCommon = -1;
            for (int i = 0; i < lbOne.SubBlocks.Count; i++)
            {
                for (int j = 0; j < lbTwo.SubBlocks.Count; j++)
                {
                    if (lbTwo.SubBlocks[j] == lbOne.SubBlocks[i])
                    {
                        subBlockOneCommon = i;
                        subBlockTwoCommon = j;
                    }
                }
            }
            if (subBlockOneCommon >= 0)
            {
                NCLogicBlock other = subBlockOneCommon == 0 ? lbOne.SubBlocks[1] : lbOne.SubBlocks[0];
                NCLogicBlock otherTwo = subBlockTwoCommon == 0 ? lbTwo.SubBlocks[1] : lbTwo.SubBlocks[0];
                foreach (ILogicBlockNode n in other.EnableControlNodes.Keys)
                {
                    foreach (ILogicBlockNode m in otherTwo.EnableControlNodes.Keys)
                    {
                        if (n.LogicBlockRelevantNet.SuperNet == m.LogicBlockRelevantNet.SuperNet)
                        {
                            foreach (ILogicBlockNode k in lbOne.SubBlocks[subBlockOneCommon].OutputNodes)
                            {
                                if (n.LogicBlockRelevantNet.SuperNet == k.LogicBlockRelevantNet.SuperNet)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
                foreach (ILogicBlockNode n in other.DirectionControlNodes.Keys)
                {
                    foreach (ILogicBlockNode m in otherTwo.DirectionControlNodes.Keys)
                    {
                        if (n.LogicBlockRelevantNet.SuperNet == m.LogicBlockRelevantNet.SuperNet)
                        {
                            foreach (ILogicBlockNode k in otherTwo.Nodes)
                            {
                                if (n.LogicBlockRelevantNet.SuperNet == k.LogicBlockRelevantNet.SuperNet)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false; 
        }

        /// <summary>
        /// A match is either the same node reference or the same supernet. The search covers this
        /// block's direction and enable controls first, then recurses into every sub-block.
        /// </summary>
        internal bool BlockOrSubBlocksContainsThesePinsAsEnOrDir(List<ILogicBlockNode> list)
        {
            // check for direct equality of pins
            foreach (ILogicBlockNode node1 in list)
            {
                foreach (ILogicBlockNode node2 in DirectionControlNodes.Keys)
                {
                    if (node1 == node2)
                        return true;

                    NCNetBase net1 = node1.LogicBlockRelevantNet.SuperNet;
                    NCNetBase net2 = node2.LogicBlockRelevantNet.SuperNet;

                    if (net1 == net2)
                        return true;
                }

                foreach (ILogicBlockNode node2 in EnableControlNodes.Keys)
                {
                    if (node1 == node2)
                        return true;

                    NCNetBase net1 = node1.LogicBlockRelevantNet.SuperNet;
                    NCNetBase net2 = node2.LogicBlockRelevantNet.SuperNet;

                    if (net1 == net2)
                        return true;
                }
            }

            foreach (NCLogicBlock subBlock in SubBlocks)
                if (subBlock.BlockOrSubBlocksContainsThesePinsAsEnOrDir(list))
                    return true;

            return false;
        }

        /// <summary>
        /// Requires a truth table; the comparison is delegated to it.
        /// </summary>
        public bool HasSameTruthTable(NCTruthTable compTT)
        {
            return m_truthTable.IsSameTruthTable(compTT);
        }

        /// <summary>
        /// The observer is subscribed to both the general error list and the oversize error, so
        /// oversize reports reach it as well.
        /// </summary>
        public bool Attach(IErrorAndWarningObserver observer)
        {
            Errors.Attach(observer);
            m_oversizeError.Attach(observer);

            return m_observers.Add(observer);
        }
    }

}
