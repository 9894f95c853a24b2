/*
 * Answers net access queries through one NetAccessCollection it creates itself, which is built
 * with a new AccessHelper: for a pin via its net's supernet, for a net directly, or for several
 * nets as a bus.
 */
using MELMELIA.NetClasses;
using MELMELIA.TestCoverage.AccessLayer;
using System.Collections.Generic;

namespace MELMELIA.AppsCommon.QueryProject
{
    public class PinAccessCollection
    {
        public NetAccess BusAccess(IEnumerable<NCNetBase> nets)
        {
            return m_netAccessCollection.BusAccess(nets, m_netAccessCollection);
        }

        public NetAccess this[NCPin pin]
        {
            // A pin is looked up by its net's SuperNet, not by the net itself, so pins whose nets
            // share one supernet get the same access entry.
            get { return m_netAccessCollection[pin.Net.SuperNet]; }
        }

        public NetAccess this[NCNetBase net]
        {
            get { return m_netAccessCollection[net]; }
        }

        private readonly NetAccessCollection m_netAccessCollection = new(new AccessHelper());
    }
}
