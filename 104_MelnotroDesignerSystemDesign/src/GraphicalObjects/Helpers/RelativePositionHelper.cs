/*
 * Converts anchor-based positions of linked items into offsets and reference points. GetItemOffset
 * turns an offset given for one anchor of the item into the offset of the item's rect origin, by
 * subtracting a share of its width and height. GetObservablePoint picks the point on the parent's
 * bounds that an anchor refers to, and prefers linked-property bounds when the parent supplies
 * them.
 */
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers
{
    public static class RelativePositionHelper
    {
        public static System.Windows.Vector GetItemOffset(LinkedItemRelativePosition position, System.Windows.Rect componentRect)
        {
            // Example: a TopRight anchor with offset (10,20) and a rect 4 wide and 6 high gives
            // (6,14). BottomLeft and any unlisted anchor return the offset unchanged.
            var offset = position.Offset;
            switch (position.Anchor)
            {
                case AnchorType.TopLeft:
                    return new System.Windows.Vector(offset.X, offset.Y - componentRect.Height);
                case AnchorType.TopRight:
                    return new System.Windows.Vector(offset.X - componentRect.Width, offset.Y - componentRect.Height);
                case AnchorType.BottomRight:
                    return new System.Windows.Vector(offset.X - componentRect.Width, offset.Y);
                case AnchorType.MiddleRight:
                    return new System.Windows.Vector(offset.X - componentRect.Width, offset.Y - componentRect.Height / 2.0);
                case AnchorType.MiddleLeft:
                    return new System.Windows.Vector(offset.X, offset.Y - componentRect.Height / 2.0);
                case AnchorType.MiddleCenter:
                    return new System.Windows.Vector(offset.X - componentRect.Width / 2.0, offset.Y - componentRect.Height / 2.0);
                case AnchorType.TopCenter:
                    return new System.Windows.Vector(offset.X -  componentRect.Width / 2.0, offset.Y - componentRect.Height);
                case AnchorType.BottomCenter:
                    return new System.Windows.Vector(offset.X - componentRect.Width / 2.0, offset.Y);
                default:
                    return offset;
            }
        }
        
        public static System.Windows.Point GetObservablePoint(AnchorType anchor, System.Windows.Rect parentBounds)
        {
            // Top and bottom are swapped when picking the parent point, while left, right and
            // middle are kept. TopLeft gives the parent's BottomLeft, and BottomCenter gives the
            // middle of the top edge.
            switch (anchor)
            {
                case AnchorType.TopLeft:
                    return parentBounds.BottomLeft;
                case AnchorType.TopRight:
                    return parentBounds.BottomRight;
                case AnchorType.BottomLeft:
                    return parentBounds.TopLeft;
                case AnchorType.BottomRight:
                    return parentBounds.TopRight;
                case AnchorType.BottomCenter:
                    return new System.Windows.Point(parentBounds.TopLeft.X + parentBounds.Width / 2.0, parentBounds.TopLeft.Y);
                case AnchorType.TopCenter:
                    return new System.Windows.Point(parentBounds.BottomLeft.X + parentBounds.Width / 2.0, parentBounds.BottomLeft.Y);
                case AnchorType.MiddleCenter:
                    return new System.Windows.Point(parentBounds.TopLeft.X + parentBounds.Width / 2.0, parentBounds.TopLeft.Y + parentBounds.Height / 2.0);
                case AnchorType.MiddleLeft:
                    return new System.Windows.Point(parentBounds.TopLeft.X, parentBounds.TopLeft.Y + parentBounds.Height / 2.0);
                default:
                    // MiddleRight and any unlisted anchor land here and give the midpoint of the
                    // right edge.
                    return new System.Windows.Point(parentBounds.TopRight.X, parentBounds.TopRight.Y + parentBounds.Height / 2.0);
            }
        }

        public static System.Windows.Point GetObservablePoint(AnchorType anchor, DrawingDocumentItem parent)
        {
            // Linked-property bounds take priority over GetBounds when the parent implements the
            // provider interface.
            var parentAsBoundsProvider = parent as ILinkedPropertyBoundsProvider;
            if (parentAsBoundsProvider != null)
            {
                return GetObservablePoint(anchor, parentAsBoundsProvider.GetLinkedPropertyBounds());
            }
            // A null parent gives default(Rect), a zero-size rect at the origin, so every anchor
            // then yields (0,0).
            return GetObservablePoint(anchor, parent?.GetBounds() ?? default(System.Windows.Rect));
        }
    }
}
