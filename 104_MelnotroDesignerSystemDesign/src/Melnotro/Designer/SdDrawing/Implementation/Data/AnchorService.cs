// The anchor service of the page items; the page control calls it on a change of the page size or margins.
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Forms;
using Melnotro.Designer.SdDrawing.Interfaces.Data;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Note;

namespace Melnotro.Designer.SdDrawing.Implementation.Data
{
    /// <summary>
    /// Moves an item with the page edges it is anchored to: with the left or top edge by the first
    /// offset, else with the right or bottom edge by the second. An item anchored to no edge of a
    /// direction stays where it is in that direction.
    /// </summary>
    [Export(typeof(IAnchorService))]
    public class AnchorService : IAnchorService
    {
        /// <summary>The page grew or shrank by the offset; its top left corner stays.</summary>
        public void ApplyAnchorToPrimitive(DrawingDocumentItem item, Vector offset)
        {
            ApplyAnchorToPrimitive(item, new Vector(), offset);
        }

        public void ApplyAnchorToPrimitive(DrawingDocumentItem item, Vector topLeftOffset, Vector bottomRightOffset)
        {
            var shift = new Vector(
                Shift(item.Anchor, AnchorStyles.Left, AnchorStyles.Right, topLeftOffset.X, bottomRightOffset.X),
                Shift(item.Anchor, AnchorStyles.Top, AnchorStyles.Bottom, topLeftOffset.Y, bottomRightOffset.Y));
            if (shift != new Vector())
                Move(item, shift);
        }

        private static double Shift(AnchorStyles anchor, AnchorStyles near, AnchorStyles far, double nearOffset, double farOffset)
        {
            if ((anchor & near) != 0)
                return nearOffset;
            return (anchor & far) != 0 ? farOffset : 0;
        }

        /// <summary>Moves the item's geometry; its children (properties, entries) are placed relative to it.</summary>
        private static void Move(DrawingDocumentItem item, Vector shift)
        {
            switch (item)
            {
                case RectangularDrawingDocumentItem rectangular:
                    rectangular.Rect = Rect.Offset(rectangular.Rect, shift);
                    break;
                case ModuleDocumentItem module:
                    module.Rect = Rect.Offset(module.Rect, shift);
                    break;
                case PowerPortDocumentItem powerPort:
                    powerPort.Rect = Rect.Offset(powerPort.Rect, shift);
                    break;
                case LineDocumentItem line:
                    line.StartPoint += shift;
                    line.EndPoint += shift;
                    break;
                case CircleDocumentItem circle:
                    circle.Center += shift;
                    break;
                case ArcDocumentItem arc:
                    arc.CenterPoint += shift;
                    arc.ExtremePoint1 += shift;
                    arc.ExtremePoint2 += shift;
                    arc.MiddlePoint += shift;
                    break;
                case RegionDocumentItem region:
                    foreach (var segment in region.Segments)
                    {
                        segment.Point += shift;
                        if (segment.Kind == PolySegmentKind.Arc)
                            segment.Center += shift;
                    }
                    region.NotifySegmentsChanged();
                    break;
                default:
                    MoveNote(item, shift);
                    break;
            }
        }

        /// <summary>A note is placed by its start point (apart from the other kinds, as its type holds WPF colours).</summary>
        private static void MoveNote(DrawingDocumentItem item, Vector shift)
        {
            if (item is NoteDocumentItem note)
                note.StartPoint += shift;
        }
    }
}
