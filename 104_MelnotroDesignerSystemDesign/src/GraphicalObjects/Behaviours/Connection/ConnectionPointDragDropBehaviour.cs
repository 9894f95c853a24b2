/*
 * Lets a connection point accept a dragged connection or another point, based on how many lines it
 * already has. The snap target is always the point's own position, whatever lookFrom is.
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
    public class ConnectionPointDragDropBehaviour : DragDropHostBehaviorBase<ConnectionPointDocumentItem>
    {
        public override Point? GetObservablePoint(Point lookFrom)
        {
            return Container.Position;
        }

        public override Vector GetDirection(Point lookFrom)
        {
            return Vectors.Empty;
        }

        protected override bool CanEnter(DrawingDocumentItem item)
        {
            // A connection can attach while fewer than three lines meet here. Another point can
            // merge only when exactly two lines meet here.
            return
                (item is ConnectionDocumentItem && Container.ConnectedLines.Count() < 3) ||
                (item is ConnectionPointDocumentItem && Container.ConnectedLines.Count() == 2);
        }

        protected override bool CanDrop(DrawingDocumentItem item, bool isDropped)
        {
            return base.CanDrop(item, isDropped);
        }
    }
}
