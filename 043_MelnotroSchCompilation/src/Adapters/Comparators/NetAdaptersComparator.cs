/*
 * Singleton comparer for sorting BaseAdapter collections as nets: each argument is cast with as
 * and passed to NetAdapter.Compare, so non-net adapters arrive there as null.
 */
using System.Collections.Generic;

namespace Melnotro.Sch.Compilation.Adapters.Comparators
{
    public class NetAdaptersComparator : IComparer<BaseAdapter>
    {
        public static NetAdaptersComparator Instance { get; } = new();

        private NetAdaptersComparator() { }

        public int Compare(BaseAdapter obj1, BaseAdapter obj2) =>
            Compare(obj1 as NetAdapter, obj2 as NetAdapter);

        public int Compare(NetAdapter net1, NetAdapter net2) => NetAdapter.Compare(net1, net2);

    }
}
