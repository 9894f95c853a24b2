using System.Drawing;
using System.Windows;

namespace Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction
{
    public class DragDropSourceContext
    {
        /// <summary>
        /// Bitmap to be used to draw drag-drop image.
        /// </summary>
        public Bitmap DragImage { get; }
        /// <summary>
        /// Reference to UI element that provides commands for drag-drop.
        /// </summary>
        public UIElement UiElement { get; }

        /// <summary>
        /// Both values are fixed at construction and have no setters, so a new image or element
        /// needs a new context.
        /// </summary>
        public DragDropSourceContext(Bitmap dragImage, UIElement uiElement)
        {
            DragImage = dragImage;
            UiElement = uiElement;
        }
    }
}
