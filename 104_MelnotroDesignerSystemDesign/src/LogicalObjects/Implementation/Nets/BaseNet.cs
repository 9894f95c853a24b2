/*
 * Base for nets, which are sets of pins reported as the Net kind. Subclasses decide storage and
 * capacity through the abstract pin members, and the AddPins overloads route every pin through
 * AddPin.
 */
using System;
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Nets
{
    public abstract class BaseNet : ParametrizedObject
    {
        public BaseNet(int id)
            : base(id)
        {
        }

        public override LogicalObjectKind Kind
        {
            get { return LogicalObjectKind.Net; }
        }

        public abstract IEnumerable<Pin> Pins { get; }

        public abstract int PinCount { get; }

        public string DefinedName { get; set; }

        /// <summary>
        /// A null or empty DefinedName falls back to the name NetHelper.GetPinsExternalNetNames
        /// builds for this net.
        /// </summary>
        public string Name
        {
            get { return string.IsNullOrEmpty(DefinedName)? NetHelper.GetPinsExternalNetNames(this) : DefinedName; }
        }

        public void AddPins(IEnumerable<Pin> pins)
        {
            pins.Foreach(AddPin);
        }

        public void AddPins(params Pin[] pins)
        {
            pins.Foreach(AddPin);
        }

        public abstract void AddPin(Pin pin);

        public abstract void RemovePin(Pin pin);

        public abstract bool Contains(Pin pin);

        /// <summary>
        /// Copies only DefinedName; subclasses call this and then copy their pins.
        /// </summary>
        public override void Assign(BaseLogicalObject source, Func<int> getId)
        {
            var net = (BaseNet)source;
            DefinedName = net.DefinedName;
        }
    }
}
