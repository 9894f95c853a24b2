/*
 * Joins two whole nets, not pins, into one super net. Connect builds an NCSuperNet from this
 * connection. When that super net has member nets, Connect registers it with the circuit and
 * merges both nets' logic blocks. Its finally block clears cached logic-block values, restores
 * check settings and reruns checks on both nets even if merging throws. Disconnect destroys the
 * super net's local logic blocks before detaching this connection from it.
 */
using System.Collections.Generic;

namespace MELMELIA.NetClasses
{
    public class NCNetConnection : NCConnectionBase
    {
        NCNet[] m_nets = new NCNet[2];

        public override void Connect()
        {
            // Captured before the super net is built, so the finally block can give each net back
            // its own setting when no merge took place.
            bool wasChecksEnabled1 = m_nets[0].ChecksEnabled;
            bool wasChecksEnabled2 = m_nets[1].ChecksEnabled;

            bool areChecksEnabled = wasChecksEnabled1 || wasChecksEnabled2;

            NCSuperNet superNet = new NCSuperNet(this);

            try
            {
                if (superNet.MemberNets.Count > 0)         //already connected if superNet has no member loads
                {
                    NCCircuit circuit = superNet.Circuit;
                    circuit.SuperNets.Add(superNet);

                    // Merged blocks get checks if either net had them on before.
                    superNet.CombineLogicBlocks(m_nets[0], m_nets[1], areChecksEnabled);
                }
            }
            finally
            {
                // Kept in finally so stale cached values are cleared even when combining fails
                // partway.
                foreach (KeyValuePair<NCLogicBlock, NCLogicBlockIOType> kvp in superNet.LogicBlocks)
                    kvp.Key.ClearCachedValues();

                // After a merge the super net gets checks if either net had them; otherwise each
                // net regains only its own flag, e.g. net 0 on and net 1 off re-enables only net
                // 0.
                if (superNet.MemberNets.Count > 0)
                {
                    if (areChecksEnabled)
                        superNet.EnableChecks();
                    superNet.RunAllChecks();
                }
                else
                {
                    if (wasChecksEnabled1)
                        m_nets[0].EnableChecks();
                    if (wasChecksEnabled2)
                        m_nets[1].EnableChecks();
                }

                // Both nets rerun their checks in every outcome.
                m_nets[0].RunAllChecks();
                m_nets[1].RunAllChecks();
            }
        }

        public override void Disconnect()
        {
            // The cast throws InvalidCastException if From's SuperNet is not an NCSuperNet.
            NCSuperNet snet = (NCSuperNet)FromNet.SuperNet;
            // Keys are copied first so LocalLogicBlocks is not being enumerated while blocks are
            // destroyed.
            List<NCLogicBlock> logicBlocks = new List<NCLogicBlock>();
            foreach (KeyValuePair<NCLogicBlock, NCLogicBlockIOType> kvp in snet.LocalLogicBlocks)
                logicBlocks.Add(kvp.Key);
            foreach (NCLogicBlock logicBlock in logicBlocks)
                logicBlock.Destroy();
            snet.RemoveConnector(this);
        }

        public override bool IsOnBoard(NCBoard b)
        {
            return (ReferenceEquals(m_nets[0].Board, b) || ReferenceEquals(m_nets[1].Board, b));
        }

        public override IEnumerable<NCNet> Nets
        {
            get
            {
                yield return m_nets[0];
                yield return m_nets[1];
            }
        }

        public override NCNet FromNet
        {
            get
            {
                return m_nets[0];
            }
        }

        public override NCNet ToNet
        {
            get
            {
                return m_nets[1];
            }
        }

        public NCNetConnection(NCNet net1, NCNet net2)
        {
            m_nets[0] = net1;
            m_nets[1] = net2;
        }

        public override string ToString()
        {
            return string.Format("net {0} -> net {1}", m_nets[0], m_nets[1]);
        }
    }
}
