/*
 * Tracks the drag-drop host under a dragged item and forwards Enter/Leave and BeginDrop/EndDrop
 * calls to it. HostConnect and HostDisconnect both start a drop on the current host, with a flag
 * that tells them apart, and remember that host. HostHitTest sends Leave and Enter only when the
 * host changes. Release sends Leave and EndDrop with a null item to whichever hosts were
 * remembered.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.DrawingTools;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.DrawingTools
{
    public class HostMouseOverBehaviour : DrawingToolBehaviour
    {
        #region private fields

        private ItemHostDrawingToolContext hostContext;
        private IDragDropHost previousConnected;

        private IDragDropHost previousEntered;

        #endregion private fields

        #region constructors and destructors

        public HostMouseOverBehaviour(DrawingToolContext context)
        {
            this.hostContext = context.Get<ItemHostDrawingToolContext>();
        }

        #endregion constructors and destructors

        #region public methods

        public void HostConnect(DrawingDocumentItem item)
        {
            this.hostContext.HostDragDropBehaviour?.BeginDrop(item, true);
            // This is stored even when null, so Release later skips EndDrop.
            previousConnected = this.hostContext.HostDragDropBehaviour;
        }

        public void HostDisconnect(DrawingDocumentItem item)
        {
            this.hostContext.HostDragDropBehaviour?.BeginDrop(item, false);
            this.previousConnected = this.hostContext.HostDragDropBehaviour;
        }

        public void HostHitTest(DrawingDocumentItem item)
        {
            // Casting to object forces a reference comparison and bypasses any overloaded equality
            // operators.
            if ((object)this.previousEntered != (object)this.hostContext.Host)
            {
                this.previousEntered?.Leave(item);
                this.hostContext.HostDragDropBehaviour?.Enter(item);

                this.previousEntered = this.hostContext.HostDragDropBehaviour;
            }
        }

        public override void Release()
        {
            this.previousEntered?.Leave(null);
            this.previousConnected?.EndDrop(null, true);
        }

        #endregion public methods
    }
}
