/*
 * Drag source for placing a component. It holds a PlacementDescriptor, and DragDropManager turns
 * it into a placement request when a drag starts.
 */
using System;
using System.Drawing;
using System.Windows;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction.ComponentPlacement;

namespace Melnotro.Edp.PartSearch.Views.Common.DragDrop
{
    public class ComponentDragDropSource : DragDropSourceBase
    {
        public PlacementDescriptor Component { get; }

        public ComponentDragDropSource(IBusyIndicator busyIndicator, Func<Bitmap> dragImageCreator,
            PlacementDescriptor component)
            : base(busyIndicator, dragImageCreator)
        {
            Component = component;
        }

        /// <summary>
        /// Returns null when no component is set. The image creator runs only now, at drag start,
        /// and a null creator gives a null image.
        /// </summary>
        public ComponentDragDropRequest MakeRequest(UIElement sourceElement)
        {
            if (Component == null)
            {
                return null;
            }
            return new ComponentDragDropRequest
            {
                Component = Component,
                Source = new DragDropSourceContext(DragImageCreator?.Invoke(), sourceElement)
            };
        }
    }
}
