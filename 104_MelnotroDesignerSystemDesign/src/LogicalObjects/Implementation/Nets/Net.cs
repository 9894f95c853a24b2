/*
 * Net backed by a list, so it holds any number of pins in insertion order and may hold the same
 * pin twice.
 */
using System;
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Nets
{
    public class Net : BaseNet
    {
        private readonly List<Pin> pins = new List<Pin>();

        public Net(int id)
            : base(id)
        {
        }

        public override IEnumerable<Pin> Pins
        {
            // Returns the live list typed as IEnumerable, so later AddPin calls show up in it.
            get { return pins; }
        }

        public override int PinCount
        {
            get { return pins.Count; }
        }

        public override void AddPin(Pin pin)
        {
            pins.Add(pin);
        }

        public override void RemovePin(Pin pin)
        {
            // List.Remove drops only the first matching pin and does nothing when the pin is
            // absent.
            pins.Remove(pin);
        }

        public override bool Contains(Pin pin)
        {
            return pins.Contains(pin);
        }

        /// <summary>
        /// Appends the source's pins to any already present rather than replacing them.
        /// </summary>
        public override void Assign(BaseLogicalObject source, Func<int> getId)
        {
            base.Assign(source, getId);
            var net = (Net)source;
            AddPins(net.Pins);
        }

        protected override BaseLogicalObject CreateClone(int id)
        {
            return new Net(id);
        }
    }
}
