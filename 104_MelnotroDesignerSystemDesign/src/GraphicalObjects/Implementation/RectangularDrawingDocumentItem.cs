/*
 * Serves as the base for drawing items placed by a single Rect, raising a "Rect" change
 * notification only when the assigned value differs.
 */
using Melnotro.Designer.SdDrawing.Implementation.Extensions;
using System.Windows;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation
{
    public abstract class RectangularDrawingDocumentItem : DrawingDocumentItem
    {
        protected RectangularDrawingDocumentItem(int id)
            : base(id)
        {
        }

        private Rect rect;
        public Rect Rect
        {
            get { return rect; }
            set { if (rect == value) return; rect = value; OnPropertyChanged("Rect"); }
        }
    }
}
