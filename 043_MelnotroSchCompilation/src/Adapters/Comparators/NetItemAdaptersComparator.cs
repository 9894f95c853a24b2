/*
 * Singleton comparer for sorting BaseAdapter collections as net items: both arguments are cast
 * with as and handed to NetItemAdapter.Compare, so other adapter kinds reach it as null.
 */
using System.Collections.Generic;

namespace Melnotro.Sch.Compilation.Adapters.Comparators
{
    public class NetItemAdaptersComparator : IComparer<BaseAdapter>
    {
        public static NetItemAdaptersComparator Instance { get; } = new();

        private NetItemAdaptersComparator() { }

        public int Compare(BaseAdapter obj1, BaseAdapter obj2) =>
            Compare(obj1 as NetItemAdapter, obj2 as NetItemAdapter);

        public int Compare(NetItemAdapter netItem1, NetItemAdapter netItem2) => NetItemAdapter.Compare(netItem1, netItem2);
    }
}
