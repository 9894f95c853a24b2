/*
 * Works out where a linked property label sits next to a connection point, from the direction of
 * that point and the line segment running into it. GetLinkedPropertyBounds picks that segment: the
 * end of the path being dragged while a connection is edited or created, and otherwise the point's
 * single visible line. GetRelativePosition tests whether the segment is horizontal and picks an
 * anchor and offset to match. SetRelativePosition applies the result, and the class keeps no slot
 * or order state.
 */
using System.Linq;
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Matting;
using Melnotro.Designer.SystemDesign.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Connection
{
    public class ConnectionBranchDesignatorPositionBehaviour : RelativePositionBehavior<LinkedPropertyDocumentItem, LinkedItemRelativePosition>,
        ILinkedPropertyBoundsProvider
    {
        public ConnectionPointDocumentItem BranchPoint { get; set; }

        /// <summary>
        /// An explicitly set BranchPoint wins over the container, so one behaviour can serve a
        /// branch point that is not its own container; null when neither is a connection point.
        /// </summary>
        private ConnectionPointDocumentItem GetPoint()
        {
            return this.BranchPoint ?? this.Container as ConnectionPointDocumentItem;
        }

        /// <summary>
        /// Falls back to a zero-size rect at ConnectToPosition for junctions and unconnected
        /// points, so the horizontal test below then sees a degenerate segment.
        /// </summary>
        public Rect GetLinkedPropertyBounds()
        {
            var box = this.GetPoint();
            if (box == null)
                return new Rect();

            var branch = new Rect(box.ConnectToPosition, new Size());
            if (box.IsJunction)
                return branch;

            // SingleOrDefault throws if the point has more than one connected branch, so a
            // non-junction point is expected to have at most one.
            var connection = box.ConnectedBranches.SingleOrDefault();
            if(connection == null)
                return branch;

            // While dragging, the live path points are used instead of the committed lines, so the
            // label follows the segment under the cursor.
            if (connection.IsEditing || connection.IsCreating)
            {
                if (connection.PathPoints != null && connection.PathPoints.Length > 1)
                {
                    var thisIsEditing = box.IsEditing;
                    var otherIsEditing = connection.OtherPoint(box).IsEditing;
                    // The edited end decides which segment counts: with 4 path points and this
                    // point edited, last = 3 and the rect spans points [3] and [2]; if the other
                    // end is edited, it spans [0] and [1]; if neither is edited, the zero-size
                    // rect stays.
                    if (thisIsEditing)
                    {
                        var last = connection.PathPoints.Length - 1;
                        branch = new Rect(connection.PathPoints[last].Position, 
                            connection.PathPoints[last - 1].Position);
                    }
                    else if (otherIsEditing)
                    {
                        branch = new Rect(connection.PathPoints[0].Position, 
                            connection.PathPoints[1].Position);
                    }
                }
            }
            else
            {
                var visualLines = box.ConnectedLines.Where(l => l.IsVisualLine).ToArray();
                // Zero or several visual lines leave no single segment to follow, so an empty rect
                // at the origin is returned.
                if (visualLines.Length != 1)
                    return new Rect();

                branch = new Rect(visualLines[0].FirstPosition, visualLines[0].SecondPosition);
            }
            branch = branch.CorrectSides();
            return branch;
        }

        public override LinkedItemRelativePosition GetRelativePosition(LinkedPropertyDocumentItem linkedProperty)
        {
            var box = GetPoint();
            if (box == null)
                return new LinkedItemRelativePosition();

            // Horizontal segments, within 5 units, put the label's bottom centre on the parent's
            // middle centre with no offset. Other segments push it 20 mils sideways: Left uses
            // MiddleRight and a negative offset, while Right, Up and Down use MiddleLeft and a
            // positive one. Any other direction keeps only the MiddleCenter parent anchor.
            var offset = MeasurementUnitsHelper.MilsToPoints(20);
            var position = new LinkedItemRelativePosition
            {
                ParentAnchor = AnchorType.MiddleCenter
            };

            var bounds = GetLinkedPropertyBounds();
            var eps = 5d;
            if (box.Direction == Vectors.Right)
            {
                if (bounds.IsHorizontal(eps))
                {
                    position.Anchor = AnchorType.BottomCenter;
                    position.Offset = new Vector(0, 0);
                }
                else
                {
                    position.Anchor = AnchorType.MiddleLeft;
                    position.Offset = new Vector(offset, 0);
                }
            }
            if (box.Direction == Vectors.Left)
            {
                if (bounds.IsHorizontal(eps))
                {
                    position.Anchor = AnchorType.BottomCenter;
                    position.Offset = new Vector(0, 0);
                }
                else
                {
                    position.Anchor = AnchorType.MiddleRight;
                    position.Offset = new Vector(-offset, 0);
                }
            }
            if (box.Direction == Vectors.Up)
            {
                if (bounds.IsHorizontal(eps))
                {
                    position.Anchor = AnchorType.BottomCenter;
                    position.Offset = new Vector(0, 0);
                }
                else
                {
                    position.Anchor = AnchorType.MiddleLeft;
                    position.Offset = new Vector(offset, 0);
                }
            }

            if (box.Direction == Vectors.Down)
            {
                if (bounds.IsHorizontal(eps))
                {
                    position.Anchor = AnchorType.BottomCenter;
                    position.Offset = new Vector(0, 0);
                }
                else
                {
                    position.Anchor = AnchorType.MiddleLeft;
                    position.Offset = new Vector(offset, 0);
                }
            }

            return position;
        }

        /// <summary>
        /// No slots or order are held here, so there is nothing to release.
        /// </summary>
        public override void ResetPosition(LinkedPropertyDocumentItem linkedPropertyDocumentItem)
        {
        }

        public override void SetRelativePosition(LinkedPropertyDocumentItem item, LinkedItemRelativePosition position)
        {
            item.SetPosition(position);
        }
    }
}
