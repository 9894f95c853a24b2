/*
 * Answers the chain explorer's question of what kind of object joins two pins, and lets callers
 * hold back view refreshes. GetLinkType resolves both pin descriptors to netlist pins and tries
 * these cases in order: a PDD pull connector, a shared net, a supernet connector, a shared
 * component, and the supernet itself. When the pins sit on different supernets, the intermediate
 * pins go back through connectingPins instead of the return value. Project changes raise
 * UpdateViews unless a suspender from GetUpdateSuspender is still open. Those suspenders share one
 * counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.Explorer
{
    /// <summary>
    /// Registered as a singleton per project scope, so every caller in a project shares the same
    /// suspend counter and UpdateViews subscribers.
    /// </summary>
    [Lifetime(Lifetime.Singleton, LifetimeScope.Project)]
    public class ExplorerController : IExplorerController, IChainLinkTypeController
    {
        private readonly INetClassesController m_netClasses;
        /// <summary>
        /// Nesting depth of open suspenders, and views refresh only at zero. For example, two open
        /// suspenders make it 2, and disposing one leaves 1, so updates stay blocked.
        /// </summary>
        private int m_suspendUpdateCount;

        public ExplorerController(INetClassesController netClasses, IProjectChangedController projectChanged)
        {
            m_netClasses = netClasses;
            // Every project change requests a refresh, which goes through the suspend check. A
            // change made while suspended is not replayed when the count returns to zero.
            projectChanged.ProjectChanged += (s, e) => OnUpdateViews();
        }

        public event Action UpdateViews;

        public void OnUpdateViews()
        {
            if (m_suspendUpdateCount == 0)
            {
                UpdateViews?.Invoke();
            }
        }

        // Determine what type of object, if any, will be in the chain if following the link between the current and next pins.
        public ChainLinkType GetLinkType(List<PinDescriptor> curChain, PinDescriptor curPinDescriptor, PinDescriptor nextPinDescriptor, out IEnumerable<PinDescriptor> connectingPins)
        {
            connectingPins = Enumerable.Empty<PinDescriptor>();

            // A null chain becomes an empty sequence. The Select is lazy, so the chain is
            // re-mapped each time the logic-block search below calls Contains.
            var ncChain = curChain?.Select(p => m_netClasses.GetNCPin(p)) ?? new List<NCPin>() as IEnumerable<NCPin>;

            var curNCPin = m_netClasses.GetNCPin(curPinDescriptor);
            var nextNCPin = m_netClasses.GetNCPin(nextPinDescriptor);

            if (curNCPin == null || nextNCPin == null)
                return ChainLinkType.None;

            var curNet = curNCPin.Net;

            // PDD pull connectors are checked before every other case, so a PDD link between the
            // two pins wins even when they also share a net.
            if (curNet.PullCount != 0)
            {
                foreach (NCPullConnector conn in curNet.PullConnectors)
                {
                    if (conn == null || !conn.Contains(curNCPin) || !conn.Contains(nextNCPin) || !conn.IsPddConnector)
                    {
                        continue;
                    }

                    return ChainLinkType.PDDConnection;
                }
            }

            // If next pin is on same supernet, link to the net connecting them if there is one else just go to the supernet
            if (curNet.SuperNet.AllConnectedPins.Contains(nextNCPin))
            {
                if (curNet.DirectlyConnectedPins.Contains(nextNCPin))
                {
                    return ChainLinkType.Net;
                }

                if (ConnectorExists(curPinDescriptor, nextPinDescriptor, out ChainLinkType linkType))
                {
                    return linkType;
                }

                if (curNCPin.Component == nextNCPin.Component)
                {
                    return GetComponentLinkType(curNCPin.Component);
                }

                return ChainLinkType.SuperNet;
            }

            // Reached only when the pins are on different supernets, which can still be linked
            // through one component.
            if (curNCPin.Component == nextNCPin.Component)
            {
                return GetComponentLinkType(curNCPin.Component);
            }

            // If both pins are on member nets of the same coupled net then add in the actual coupling pins if necessary
            if (curNCPin.Net.CoupledNet != null &&
                nextNCPin.Net.CoupledNet != null &&
                curNCPin.Net.CoupledNet == nextNCPin.Net.CoupledNet)
            {
                var listOfPins = new List<PinDescriptor>();

                foreach (var connector in curNCPin.Net.CoupledNet.Connectors)
                {
                    bool found = false;
                    NCPin fromPin = null;
                    NCPin toPin = null;

                    // The connector may run in either direction. fromPin is always taken from the
                    // current pin's side and toPin from the next pin's side, so the pair added
                    // below is ordered current to next.
                    if (connector.From.Net.AllConnectedPins.Contains(curNCPin) &&
                        connector.To.Net.AllConnectedPins.Contains(nextNCPin))
                    {
                        found = true;
                        fromPin = connector.From;
                        toPin = connector.To;
                    }
                    else

                    if (connector.From.Net.AllConnectedPins.Contains(nextNCPin) &&
                        connector.To.Net.AllConnectedPins.Contains(curNCPin))
                    {
                        found = true;
                        fromPin = connector.To;
                        toPin = connector.From;
                    }

                    if (found)
                    {
                        var fromDesc = new DeviceDescriptor(fromPin.Component.Board.Name, fromPin.Component.Reference);

                        listOfPins.Add(new PinDescriptor(fromDesc, fromPin.PinNum));

                        var toDesc = new DeviceDescriptor(toPin.Component.Board.Name, toPin.Component.Reference);

                        listOfPins.Add(new PinDescriptor(toDesc, toPin.PinNum));
                        connectingPins = listOfPins;

                        // The first matching coupling connector ends the search. The type is None,
                        // and the two coupling pins are passed back in connectingPins for
                        // insertion into the chain.
                        return ChainLinkType.None;
                    }
                }

                return ChainLinkType.None;
            }

            // If next object is a supernet logic block input, find first one on current supernet
            var logicBlockInput = nextNCPin.Net.SuperNet.LogicBlocks
                .Cast<KeyValuePair<NCLogicBlock, NCLogicBlockIOType>>()
                .Where(kvp => kvp.Key.SubBlocks.Count == 0).SelectMany(kvp => kvp.Key.Nodes.Cast<ILogicBlockNode>(), (kvp, node) => new { kvp, node })
                .Where(a => a.node.LogicBlockRelevantNet.SuperNet == curNet.SuperNet)
                .Where(a => !ncChain.Contains(a.node as NCPin))
                .Select(a => a.node)
                .FirstOrDefault();

            if (logicBlockInput != null)
            {
                var pin = logicBlockInput as NCPin;
                var desc = new DeviceDescriptor(pin.Component.Board.Name, pin.Component.Reference);

                // The logic-block pin becomes the single connecting pin while the link type stays
                // None.
                connectingPins = new PinDescriptor(desc, pin.PinNum).Singleton();
            }

            return ChainLinkType.None;
        }

        private ChainLinkType GetComponentLinkType(NCComponent comp)
        {
            // Multicore is tested before plain JTAG, so a type that passes both tests maps to
            // MulticoreComponent.
            if (comp.ComponentType.IsMulticoreJtagComponent())
            {
                return ChainLinkType.MulticoreComponent;
            }
            if (comp.ComponentType.IsJtagComponent())
            {
                return ChainLinkType.JtagComponent;
            }
            if (comp.ComponentType == NCCompType.nctLogic)
            {
                return ChainLinkType.LogicComponent;
            }

            return ChainLinkType.Component;
        }

        /// <summary>
        /// Looks only at NCConnector entries on the current pin's supernet. A match needs a
        /// connector whose other end from the current pin is exactly the next pin. The out type is
        /// PDDConnection or Connector depending on the connector.
        /// </summary>
        private bool ConnectorExists(PinDescriptor curPinDescriptor, PinDescriptor nextPinDescriptor, out ChainLinkType linkType)
        {
            var cur = m_netClasses.GetNCPin(curPinDescriptor);
            var next = m_netClasses.GetNCPin(nextPinDescriptor);
            var net = cur.Net;

            foreach (NCConnector conn in (net.SuperNet as NCSuperNet).Connectors.Where(c => c is NCConnector))
            {
                if (conn == null || !conn.Contains(cur) || conn.OtherPin(cur) != next)
                {
                    continue;
                }

                linkType = conn.IsPddConnector ? ChainLinkType.PDDConnection : ChainLinkType.Connector;
                return true;
            }

            linkType = ChainLinkType.None;
            return false;
        }

        // Use SuspendExplorerUpdates to suspend and resume updates to the Chain Explorer view.
        public IDisposable GetUpdateSuspender()
        {
            // The count rises as soon as the suspender is created. Disposing the returned object
            // lowers it again.
            ++m_suspendUpdateCount;

            return new SuspendExplorerUpdates(() => --m_suspendUpdateCount);
        }
        private class SuspendExplorerUpdates : IDisposable
        {
            private readonly Action m_suspendFinishedHandler;
            private bool m_isDisposed;

            public SuspendExplorerUpdates(Action suspendFinishedHandler)
            {
                m_suspendFinishedHandler = suspendFinishedHandler;
            }

            /// <summary>
            /// The finalizer passes false, so a suspender that is never disposed never lowers the
            /// count, and updates stay blocked.
            /// </summary>
            ~SuspendExplorerUpdates()
            {
                Dispose(false);
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            protected virtual void Dispose(bool disposing)
            {
                // The m_isDisposed guard means repeated Dispose calls lower the counter only once.
                if (!m_isDisposed && disposing)
                {
                    m_suspendFinishedHandler();
                }

                m_isDisposed = true;
            }
        }
    }
}
