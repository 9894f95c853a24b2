/*
 * Classifies, once at construction, each node of one logic block by who drives and who reads its
 * super-net under the given profile, then answers queries from that cache. The constructor walks
 * the block's nodes, asks the preferred-driver query for the super-net's preferred driver and
 * preferred input, and files the node under a pin or under this block. The four public methods
 * only look nodes up and make no further queries.
 */
using System.Collections.Generic;

using MELMELIA.NetClasses;

namespace MELMELIA.TestCoverage
{
    class QueryNodeDefaultDriverOrInput : IQueryNodeDefaultDriverOrInput
    {
        private readonly IQueryPreferredDriverAndInput m_queryPreferredDriverAndInput;
        private readonly NCLogicBlock m_logicBlock;
        private readonly string m_profile;

        /// <summary>
        /// Nodes whose preferred input (reader) or driver is this very block object, matched by
        /// reference.
        /// </summary>
        private readonly HashSet<ILogicBlockNode> m_blockIsReaderForNode = new HashSet<ILogicBlockNode>();
        private readonly HashSet<ILogicBlockNode> m_blockIsDriverForNode = new HashSet<ILogicBlockNode>();
        /// <summary>
        /// Node-to-pin maps; Dictionary.Add throws if the same node is filed twice.
        /// </summary>
        private readonly Dictionary<ILogicBlockNode, NCPin> m_nodesWithPinAsReader = new Dictionary<ILogicBlockNode, NCPin>();
        private readonly Dictionary<ILogicBlockNode, NCPin> m_nodesWithPinAsDriver = new Dictionary<ILogicBlockNode, NCPin>();

        public QueryNodeDefaultDriverOrInput(IQueryPreferredDriverAndInput queryPreferred, NCLogicBlock logicBlock, string profile)
        {
            m_queryPreferredDriverAndInput = queryPreferred;
            m_logicBlock = logicBlock;
            m_profile = profile;

            // Must run here: every query reads only the collections this fills.
            CheckIfBlockIsDefaultDriverOrInputForNodes();
        }

        public bool BlockIsReaderForNode(ILogicBlockNode node)
        {
            return m_blockIsReaderForNode.Contains(node);
        }

        public bool BlockIsDriverForNode(ILogicBlockNode node)
        {
            return m_blockIsDriverForNode.Contains(node);
        }

        public bool PinIsReaderForNode(ILogicBlockNode node, out NCPin readerPin)
        {
            // An unlisted node returns false with readerPin left at its default.
            return m_nodesWithPinAsReader.TryGetValue(node, out readerPin);
        }

        public bool PinIsDriverForNode(ILogicBlockNode node, out NCPin driverPin)
        {
            return m_nodesWithPinAsDriver.TryGetValue(node, out driverPin);
        }

        private void CheckIfBlockIsDefaultDriverOrInputForNodes()
        {
            foreach (ILogicBlockNode node in m_logicBlock.Nodes)
            {
                // Driver and input are chosen for the super-net, not the node's own net.
                NCNetBase superNet = node.LogicBlockRelevantNet.SuperNet;

                NCDriver preferredDriver = m_queryPreferredDriverAndInput.GetPreferredDriver(superNet, m_profile);
                // A null result leaves the node out of both driver collections, so both driver
                // queries answer false.
                if (!(preferredDriver is null))
                {
                    if (preferredDriver.IsPin)
                    {
                        m_nodesWithPinAsDriver.Add(node, preferredDriver.Pin);
                    }
                    else if (preferredDriver.IsBlock && ReferenceEquals(preferredDriver.LogicBlock, m_logicBlock))
                    {
                        m_blockIsDriverForNode.Add(node);
                    }
                }

                // The preferred input comes back as an NCDriver and is sorted the same way into
                // the reader collections.
                NCDriver preferredInput = m_queryPreferredDriverAndInput.GetPreferredInput(superNet, m_profile);
                if (!(preferredInput is null))
                {
                    if (preferredInput.IsPin)
                    {
                        m_nodesWithPinAsReader.Add(node, preferredInput.Pin);
                    }
                    else if (preferredInput.IsBlock && ReferenceEquals(preferredInput.LogicBlock, m_logicBlock))
                    {
                        m_blockIsReaderForNode.Add(node);
                    }
                }
            }
        }
    }
}
