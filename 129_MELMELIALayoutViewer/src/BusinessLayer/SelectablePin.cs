/*
 * Wraps one pin of a component as a selectable Pins item; the label names both, but equality and
 * hashing use only the pin.
 */
using MELMELIA.Odb.Eda;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    internal struct SelectablePin : ISelectable
    {
        public SelectionType   Type          => SelectionType.Pins;
        public Component       Component     { get; }
        public ComponentPin    ComponentPin  { get; }
        /// <summary>
        /// Component R1 with pin 2 gives "R1.2".
        /// </summary>
        public string          Reference     => Component.Reference + "." + ComponentPin.Name;
        /// <summary>
        /// The cast to object bypasses any overloaded == on ComponentPin, making this a plain
        /// reference null check.
        /// </summary>
        public bool            IsNull        => (object)ComponentPin == null;

        public SelectablePin(Component component, ComponentPin componentPin)
        {
            Component    = component;
            ComponentPin = componentPin;
        }

        public bool Equals(SelectablePin that) => ComponentPin.Equals(that.ComponentPin);

        public              override bool Equals(object other) => other is SelectablePin pin && Equals(pin);
        public              override int GetHashCode()         => ComponentPin.GetHashCode();
    }
}
