/*
 * Singleton comparer for sorting BaseAdapter collections as pins: both arguments are cast with as
 * and handed to NetItemPinAdapter.Compare, so other adapter kinds reach it as null.
 */
using System.Collections.Generic;

namespace Melnotro.Sch.Compilation.Adapters.Comparators
{
    public class NetItemPinAdaptersComparator : IComparer<BaseAdapter>
    {
        public static NetItemPinAdaptersComparator Instance { get; } = new();

        private NetItemPinAdaptersComparator() { }

        public int Compare(BaseAdapter obj1, BaseAdapter obj2) => Compare(obj1 as NetItemPinAdapter, obj2 as NetItemPinAdapter);

        public int Compare(NetItemPinAdapter pin1, NetItemPinAdapter pin2) => NetItemPinAdapter.Compare(pin1, pin2);
    }
}
