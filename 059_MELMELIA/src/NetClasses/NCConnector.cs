/*
 * Joins pins into shared super nets and separates them again. ConnectPins and ConnectDevices build
 * connectors, and Connect, or ConnectDevices with connect set, passes them to MassConnect.
 * MassConnect indexes each connector under the super nets of its two ends, gathers every connector
 * chained through shared super nets into one group, and builds one NCSuperNet per group.
 * AddSuperNetAndUpdateLogic then registers that super net with its circuit, merges logic blocks
 * when more than one side had any, and reruns checks. Disconnect undoes this for one connector by
 * removing it from its super net.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using LogicTypes = System.Collections.Generic.KeyValuePair<MELMELIA.NetClasses.NCLogicBlock, MELMELIA.NetClasses.NCLogicBlockIOType>;

namespace MELMELIA.NetClasses
{
    public class NCConnector : NCConnectorBase
    {
        /// <summary>
        /// Only stores the pins; nothing is joined until Connect or MassConnect runs, unlike
        /// ConnectPins.
        /// </summary>
        public NCConnector(NCPin pin1, NCPin pin2, bool isPddConnector) : this(pin1, pin2, isPddConnector, false)
        {
        }

        private NCConnector(NCPin pin1, NCPin pin2, bool isPDDConnector, bool autoConnect)
            : base(pin1, pin2, isPDDConnector)
        {
            if (autoConnect) Connect();
        }

        public static NCConnector ConnectPins(NCPin pin1, NCPin pin2, bool isPddConnector)
        {
            return new NCConnector(pin1, pin2, isPddConnector, true);
        }

        public static List<NCConnector> ConnectDevices(NCComponent from, NCComponent to, bool connect)
        {
            var rv = new List<NCConnector>(from.Pins.Count);

            // Pins are paired by number: each from pin with a net is matched to the to pin at the
            // same PinNum. Pairs where that pin is missing or has no net are skipped.
            foreach (NCPin curPin in from.Pins.Where(p => p.Net != null))
            {
                var toPin = to.Pins[curPin.PinNum];
                if (toPin?.Net != null)
                {
                    var conn = new NCConnector(curPin, toPin, false);
                    // Both components record the connector before any joining happens, so with
                    // connect false the caller gets registered but unjoined connectors.
                    to.RegisterDeviceConnection(conn);
                    from.RegisterDeviceConnection(conn);
                    rv.Add(conn);
                }
            }
            // Passing the whole list at once lets MassConnect merge all the new super nets
            // together rather than one pair at a time.
            if (connect) MassConnect(rv);
            return rv;
        }

        public override void Connect()
        {
            // A single-item list takes MassConnect's path that builds the super net from this
            // connector alone.
            MassConnect(new List<NCConnector> { this });
        }

        public override void Disconnect()
        {
            // Only an NCSuperNet holds connectors and logic to undo; any other super net type
            // makes this a no-op.
            if (!(From.Net.SuperNet is NCSuperNet snet)) return;

            NotifyLogicBlocksOfNeedingRecalculation(snet);

            // ToList takes a copy, so the loop does not walk the live collection while blocks are
            // destroyed.
            List<NCLogicBlock> logicBlocks = snet.LocalLogicBlocks.Select((LogicTypes kvp) => kvp.Key).ToList();
            foreach (NCLogicBlock block in logicBlocks) block.Destroy();

            snet.RemoveConnector(this);

            // Mirrors the AddInternalCnxn call that MassConnect makes for a non-PDD connector
            // between two pins of one component.
            if (!IsPddConnector && From.Component == To.Component) From.Component.RemoveInternalCnxn(this);
        }

        private static void NotifyLogicBlocksOfNeedingRecalculation(NCSuperNet snet)
        {
            snet.LogicBlocks.ForEach(b => b.Key.TestCoverageRecalculationNeeded = true);
        }

        public override string ToString()
        {
            return "CONNECT " + base.ToString();
        }

        public static void MassConnect(List<NCConnector> connectors)
        {
            bool IsAdditionalConnectionToExistingSuperNet(NCConnector con)
            {
                return con.FromNet.SuperNet == con.ToNet.SuperNet;
            }

            if (connectors == null) throw new ArgumentException("list connectors was null");
            if (connectors.Count == 0) return;

            var connectorsOnSuperNets = new MultiValueDictionary<NCNetBase, NCConnector>();
            var existingConnectorsToProcess = new HashSet<NCConnector>();

            // In the first pass, a connector whose ends already share a super net is added to it
            // directly, unless both ends are the same net, and marked done. Every other connector
            // is indexed under both of its end super nets for grouping.
            for (int i = 0; i < connectors.Count; i++)
            {
                var curConn = connectors[i];

                if (IsAdditionalConnectionToExistingSuperNet(curConn))
                {
                    if (curConn.FromNet != curConn.ToNet)
                        ((NCSuperNet)curConn.FromNet.SuperNet).AddConnection(curConn);

                    existingConnectorsToProcess.Add(curConn);
                }
                else
                {
                    if (!curConn.IsPddConnector && curConn.From.Component == curConn.To.Component)
                    {
                        curConn.From.Component.AddInternalCnxn(curConn);
                    }
                    NCNetBase ffnet = curConn.FromNet.SuperNet;
                    NCNetBase ttnet = curConn.ToNet.SuperNet;

                    connectorsOnSuperNets.Add(ffnet, curConn);
                    connectorsOnSuperNets.Add(ttnet, curConn);
                }
            }

            // The second pass builds one new super net per group of pending connectors. Every
            // member of a group is marked done, so later iterations skip it.
            for (int i = 0; i < connectors.Count; ++i)
            {
                var c = connectors[i];
                if (existingConnectorsToProcess.Contains(c))
                    continue;

                NCConnector[] conn;
                bool doLogicRecombination = false;
                bool doChecks = false;

                // If we have more than one connector, then we are providing a list of host connectors from a Ghost,
                // so we should retrieve any other ghost connectors in our list which would form a SuperNet result.
                if (connectors.Count > 1)
                {
                    var buffer = new HashSet<NCConnector>();
                    buffer.Add(c);

                    HashSet<NCNetBase> bufferSeenNets = new HashSet<NCNetBase>();
                    // Collects every connector reachable through shared super nets. With A joining
                    // S1 to S2 and B joining S2 to S3, starting from A also gathers B, and both go
                    // into one NCSuperNet.
                    GatherAdditionalConnectorsForNewSuperNet(c, buffer, bufferSeenNets, connectorsOnSuperNets);

                    conn = buffer.ToArray();
                }
                else
                {
                    conn = new NCConnector[] { c };
                }

                NCNetBase netWithLogic = null;
                foreach (var curFromConn in conn)
                {
                    existingConnectorsToProcess.Add(curFromConn);

                    NCNetBase ffnet = curFromConn.FromNet.SuperNet;
                    NCNetBase ttnet = curFromConn.ToNet.SuperNet;

                    // Recombination is needed once two different super nets in the group have
                    // logic blocks; netWithLogic remembers the first one seen.
                    if (!doLogicRecombination &&
                        (TestIfMergingWillMeanLogicNeedsRecombining(ffnet, ref netWithLogic) ||
                            TestIfMergingWillMeanLogicNeedsRecombining(ttnet, ref netWithLogic)))
                    {
                        doLogicRecombination = true;
                    }
                    // Checks are enabled on the result if any merged side had them enabled.
                    if (ffnet.ChecksEnabled || ttnet.ChecksEnabled)
                        doChecks = true;
                }

                var newSnet = new NCSuperNet(conn);
                AddSuperNetAndUpdateLogic(newSnet, doChecks, doLogicRecombination);
            }
        }

        private static void AddSuperNetAndUpdateLogic(NCSuperNet snet, bool doChecks, bool recombineLogic)
        {
            // The finally block clears cached logic values, runs checks and flags recalculation
            // even when adding or combining throws; the exception still propagates.
            try
            {
                snet.Circuit.SuperNets.Add(snet);

                if (recombineLogic)
                {
                    snet.CombineAllMemberLogicBlocks(doChecks);
                }
            }
            finally
            {
                // Of these, only one LogicBlock will really have any values, but the rest should be empty and harmless to clear.
                foreach (var curBlock in snet.LogicBlocks)
                {
                    curBlock.Key.ClearCachedValues();
                }

                if (doChecks)
                {
                    snet.EnableChecks();
                    snet.RunAllChecks();
                }

                // Member nets are rechecked whatever doChecks is; only the super net's own checks
                // depend on it.
                foreach (NCNet member in snet.MemberNets)
                    member.RunAllChecks();

                NotifyLogicBlocksOfNeedingRecalculation(snet);
            }
        }

        internal static bool TestIfMergingWillMeanLogicNeedsRecombining(NCNetBase net, ref NCNetBase otherNetWithLogic)
        {
            // Trace: for S1 with one block and S2 with two, the first call stores S1 and returns
            // false. The second call sees a different net with logic already stored and returns
            // true. A net without logic, or the stored net again, never triggers recombination.
            if (net == otherNetWithLogic || net.LogicBlockCount == 0)
                return false;

            if (otherNetWithLogic != null)
                return true;

            otherNetWithLogic = net;
            return false;
        }

        private static void GatherAdditionalConnectorsForNewSuperNet(NCConnector connector, HashSet<NCConnector> connectors, HashSet<NCNetBase> seenNets,
            MultiValueDictionary<NCNetBase, NCConnector> connectorsOnSuperNets)
        {
            // Follows both ends, so grouping spreads across the from and to sides.
            AddConnectionsForSnetAndRecurse(connector.FromNet.SuperNet, connectors, seenNets, connectorsOnSuperNets);
            AddConnectionsForSnetAndRecurse(connector.ToNet.SuperNet, connectors, seenNets, connectorsOnSuperNets);
        }

        private static void AddConnectionsForSnetAndRecurse(NCNetBase net, HashSet<NCConnector> connectors, HashSet<NCNetBase> seenNets, MultiValueDictionary<NCNetBase, NCConnector> connectorsOnSuperNets)
        {
            // seenNets stops a super net from being revisited, which ends the mutual recursion on
            // cycles, and the HashSet drops connectors reached twice. Every visited net comes from
            // an indexed connector, so it is a key in connectorsOnSuperNets.
            if (!seenNets.Contains(net))
            {
                seenNets.Add(net);
                var connectorsOnThisSnet = connectorsOnSuperNets[net];
                connectors.AddRange(connectorsOnThisSnet);

                foreach (var conn in connectorsOnThisSnet)
                    GatherAdditionalConnectorsForNewSuperNet(conn, connectors, seenNets, connectorsOnSuperNets);
            }
        }
    }
}
