/*
 * Holds a fixed snapshot of pins for ISdPinList and wraps each pin through AdapterFactory when it
 * is requested by index.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Rt_SystemDesign.Interfaces;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Adapters
{
    public class PinList : ISdPinList
    {
        private readonly Pin[] pins;

        internal PinList(IEnumerable<Pin> pins)
        {
            // Null pins are removed before the array is built. For example, an input of {A, null,
            // B} gives a count of 2, and index 1 returns B.
            this.pins = pins.Where(p => p != null).ToArray();
        }

        public int GetCount()
        {
            return pins.Length;
        }

        public ISdPin Get(int argIndex)
        {
            // An index outside 0 to GetCount()-1 throws the array's IndexOutOfRangeException.
            return Melnotro.Designer.SystemDesign.LogicalObjects.Adapters.AdapterFactory.GetAdapter<ISdPin>(pins[argIndex]);
        }
    }
}
