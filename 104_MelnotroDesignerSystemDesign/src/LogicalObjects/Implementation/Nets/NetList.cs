/*
 * Keeps nets in insertion order and answers which net holds a given pin, either as a lookup that
 * may return null or as one that throws.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Nets
{
    internal class NetList
    {
        private readonly List<BaseNet> nets = new List<BaseNet>();

        public NetList()
        {
        }

        internal IEnumerable<BaseNet> Nets
        {
            get { return nets; }
        }

        internal void Add(BaseNet net)
        {
            nets.Add(net);
        }

        /// <summary>
        /// Here nets names the parameter, which hides the field; each item goes to Add.
        /// </summary>
        internal void AddRange(IEnumerable<BaseNet> nets)
        {
            nets.Foreach(Add);
        }

        /// <summary>
        /// Returns the first match in insertion order, or null when no net contains the pin.
        /// </summary>
        internal BaseNet FindPinNet(Pin pin)
        {
            return Nets.Where(net => net.Contains(pin)).FirstOrDefault();
        }

        internal BaseNet GetPinNet(Pin pin)
        {
            BaseNet net = FindPinNet(pin);
            if (net == null)
                throw new System.ArgumentOutOfRangeException();

            return net;
        }
    }
}
