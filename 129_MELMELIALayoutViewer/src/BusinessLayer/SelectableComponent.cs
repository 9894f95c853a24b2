/*
 * Wraps a layout component as a selectable item of the Components kind, labelled by its reference
 * and compared by the wrapped component.
 */
using MELMELIA.LayoutViewer.Shapes;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    internal struct SelectableComponent : ISelectable
    {
        public SelectionType Type => SelectionType.Components;
        public Component Component { get; }
        public string Reference => Component.Reference;

        public SelectableComponent(Component component) => Component = component;

        public bool   Equals(SelectableComponent that) => Component.Equals(that.Component);

        public              override bool Equals(object other) => other is SelectableComponent comp && Equals(comp);
        /// <summary>
        /// Hashing goes by the Reference string, not by the component object.
        /// </summary>
        public              override int GetHashCode()         => Component.Reference.GetHashCode();
    }
}
