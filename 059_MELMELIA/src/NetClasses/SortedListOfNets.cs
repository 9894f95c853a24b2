/*
 * Keeps nets sorted by name; adding a name already present throws ArgumentException.
 */
using System.Collections.Generic;

namespace MELMELIA.NetClasses
{
    public class SortedListOfNets : SortedList<string, NCNet>
    {
        public void Add(NCNet net)
        {
            Add(net.Name, net);
        }

        /// <summary>
        /// Gives the net at a position in name order, hiding the base int-key lookup.
        /// </summary>
        public new NCNet this[int index] => Values[index];
    }
}
