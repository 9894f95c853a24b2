/*
 * Decides whether a connection point being created can attach to a straight connection line, and
 * projects a cursor position onto that line. GetObservablePoint snaps to the line. CanEnter
 * accepts only points that start a branch or come from a free open or closed end.
 */
using System.Linq;
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Special;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.Implementation.Extensions;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Connection
{
    public sealed class ConnectionDragDropHostBehaviour : DragDropHostBehaviorBase<ConnectionDocumentItem>
    {
        public override Point? GetObservablePoint(Point lookFrom)
        {
            // Projection onto a horizontal line: with bounds Left 10 and Right 50, lookFrom (30,
            // 80) gives (30, FirstPoint's Y). X values of 10 or 50 return null because the ends
            // are exclusive. Lines that are neither horizontal nor vertical never snap.
            if (Container.IsLineHorizontal)
            {
                if (lookFrom.X > Container.Bounds.Left && 
                    lookFrom.X < Container.Bounds.Right)
                {
                    return new Point(lookFrom.X, Container.FirstPoint.ConnectToPosition.Y);
                }
                return null;
            }
            if (Container.IsLineVertical)
            {
                if (lookFrom.Y > Container.Bounds.Top && 
                    lookFrom.Y < Container.Bounds.Bottom)
                {
                    return new Point(Container.FirstPoint.ConnectToPosition.X, lookFrom.Y);
                }
                return null;
            }

            return null;
        }

        public override Vector GetDirection(Point lookFrom)
        {
            return Vectors.Empty;
        }

        /// <summary>
        /// True only when the point is not one of this line's ends, none of its branches is this
        /// line or this line's parent, it has exactly one branch, and the far end of that branch is
        /// an open or closed end. A point with no branches returns false at once.
        /// </summary>
        private bool IsBranchPointFromOpenEnd(ConnectionPointDocumentItem connectionPoint)
        {
            if (connectionPoint != null && !connectionPoint.ConnectedBranches.Any())
            {
                return false;
            }
            var connectionPointOfIntersect = connectionPoint?.ConnectedBranches?.First()?.OtherPoint(connectionPoint);
            return
                !(
                    connectionPoint.Id == Container.SecondPoint?.Id || connectionPoint.Id == Container.FirstPoint?.Id ||
                    connectionPoint.ConnectedBranches.Any(b=>b == Container || Container.Parent == b)) 
                && connectionPoint.ConnectedBranches.Count() == 1
                && (connectionPointOfIntersect?.IsClosedEnd == true || connectionPointOfIntersect?.IsOpenEnd == true);
        }
        /// <summary>
        /// A point with no BranchItem yet, where branches are allowed, can start a new branch.
        /// </summary>
        private bool IsStartBranchPoint(ConnectionPointDocumentItem connectionPoint)
        {
            return (connectionPoint.BranchItem == null && 
                    connectionPoint.IsBranchesAllowed());
        }

        protected override bool CanEnter(DrawingDocumentItem item)
        {
            var pt = item as ConnectionPointDocumentItem;
            // Only points still being created qualify, and the base class check must pass as well.
            var result = pt != null && pt.IsCreating && (IsStartBranchPoint(pt) || IsBranchPointFromOpenEnd(pt));
            return base.CanEnter(item) && result;
        }
    }
}
