/*
 * Groups the nodes of two logic blocks that share a super net into paired lists. The public
 * constructor checks every node of block A against every node of block B and records each pair
 * whose LogicBlockRelevantNet has the same SuperNet. A pair joins an existing group when either of
 * its nodes is already in one; otherwise it starts a new group. Each side also keeps a set of all
 * its matched nodes, and Reversed returns a view with the sides swapped.
 */
using System.Collections.Generic;

namespace MELMELIA.NetClasses
{
    public class ConnectedNodeCollection
    {
        private readonly List<ConnectedNodeListPair> m_listsOfConnectedNodes;
        public HashSet<ILogicBlockNode> AllNodesInBlockA;
        public HashSet<ILogicBlockNode> AllNodesInBlockB;

        public ConnectedNodeCollection(NCLogicBlock blockA, NCLogicBlock blockB)
        {
            m_listsOfConnectedNodes = new List<ConnectedNodeListPair>();
            AllNodesInBlockA = new HashSet<ILogicBlockNode>();
            AllNodesInBlockB = new HashSet<ILogicBlockNode>();

            foreach (var a in blockA.Nodes)
            {
                foreach (var b in blockB.Nodes)
                {
                    // Pairs on different super nets are skipped; the checks cost |A|·|B|
                    // comparisons, plus a linear scan of the groups for each match.
                    if (a.LogicBlockRelevantNet.SuperNet != b.LogicBlockRelevantNet.SuperNet) continue;

                    AddLinkIfNotAlreadyIn(a, b);
                }
            }
        }

        private ConnectedNodeCollection(List<ConnectedNodeListPair> listsOfConnectedNodes,
            HashSet<ILogicBlockNode> allNodesInBlockA, HashSet<ILogicBlockNode> allNodesInBlockB)
        {
            m_listsOfConnectedNodes = listsOfConnectedNodes;
            AllNodesInBlockA = allNodesInBlockA;
            AllNodesInBlockB = allNodesInBlockB;
        }

        public IEnumerable<ConnectedNodeListPair> ListsOfConnectedNodes => m_listsOfConnectedNodes;

        public ConnectedNodeCollection Reversed
        {
            get
            {
                var retListsOfConnectedNodes = new List<ConnectedNodeListPair>();

                foreach (var a in ListsOfConnectedNodes)
                {
                    retListsOfConnectedNodes.Add(new ConnectedNodeListPair()
                    {
                        NodesInBlockA = a.NodesInBlockB,
                        NodesInBlockB = a.NodesInBlockA
                    });
                }

                // The new pair objects reuse the same inner lists and hash sets, so a change made
                // through Reversed also shows in the original.
                var x = new ConnectedNodeCollection(retListsOfConnectedNodes, AllNodesInBlockB, AllNodesInBlockA);
                return x;
            }
        }

        private bool AddLinkIfNotAlreadyIn(ILogicBlockNode nodeA, ILogicBlockNode nodeB)
        {
            // An exact pair already recorded in some group is not added again.
            if (AlreadyHasLink(nodeA, nodeB))
                return false;

            ConnectedNodeListPair nodeWithCommonPin;
            // Only the first group holding either node is extended, and groups are never merged;
            // e.g. from {a1}/{b1}, the link (a1,b2) gives {a1}/{b1,b2}, then (a2,b2) gives
            // {a1,a2}/{b1,b2}.
            if (AlreadyHasLinkWithOnePinInCommon(nodeA, nodeB, out nodeWithCommonPin))
            {
                if (nodeWithCommonPin.NodesInBlockA.Contains(nodeA))
                {
                    nodeWithCommonPin.NodesInBlockB.Add(nodeB);
                }
                else
                {
                    // Reached when the group matched on nodeB, so only nodeA is missing from it.
                    nodeWithCommonPin.NodesInBlockA.Add(nodeA);
                }
            }
            else
            {
                m_listsOfConnectedNodes.Add(new ConnectedNodeListPair()
                {
                    NodesInBlockA = new List<ILogicBlockNode>() {nodeA},
                    NodesInBlockB = new List<ILogicBlockNode>() {nodeB}
                });
            }


            // Every node that appears in at least one recorded link is kept in its side's set.
            if (!AllNodesInBlockA.Contains(nodeA))
                AllNodesInBlockA.Add(nodeA);
            if (!AllNodesInBlockB.Contains(nodeB))
                AllNodesInBlockB.Add(nodeB);
            return true;
        }

        private bool AlreadyHasLink(ILogicBlockNode nodeA, ILogicBlockNode nodeB)
        {
            foreach (var a in ListsOfConnectedNodes)
            {
                if (a.NodesInBlockA.Contains(nodeA) && a.NodesInBlockB.Contains(nodeB))
                    return true;
            }

            return false;
        }

        private bool AlreadyHasLinkWithOnePinInCommon(ILogicBlockNode nodeA, ILogicBlockNode nodeB,
            out ConnectedNodeListPair connectedNodesIncludingSearchedForNodes)
        {
            foreach (var a in ListsOfConnectedNodes)
            {
                if (a.NodesInBlockA.Contains(nodeA) || a.NodesInBlockB.Contains(nodeB))
                {
                    connectedNodesIncludingSearchedForNodes = a;
                    return true;
                }
            }

            connectedNodesIncludingSearchedForNodes = null;
            return false;
        }

        /// <summary>
        /// A group pairs block-A nodes with block-B nodes that were linked through shared super
        /// nets.
        /// </summary>
        public class ConnectedNodeListPair
        {
            public List<ILogicBlockNode> NodesInBlockA;

            public List<ILogicBlockNode> NodesInBlockB;
        }
    }
}
