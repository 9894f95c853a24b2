/*
 * Keeps the visual drag-and-drop state of a host item and redraws after each change. Enter and
 * Leave track whether a dragged item hovers over the host and whether CanEnter accepts it.
 * BeginDrop and EndDrop bracket a drop, setting IsBeginDropping for its duration so that overrides
 * of CanEnter and CanDrop can tell a drop from a plain hover. Every state change ends with
 * Invalidate, which redraws the dragged item and the host container.
 */
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Special
{
    public abstract class DragDropHostBehaviorBase<T> : BehaviourBase<T>, IDragDropHost, IObservablePoint where T : DrawingDocumentItem
    {
        public bool IsVisualAccepted { get; protected set; }
        public bool IsVisualEntered { get; protected set; }
        public bool IsVisualDropped { get; protected set; }

        public bool IsBeginDropping { get; private set; }

        public virtual Point? GetObservablePoint(Point lookFrom)
        {
            return null;
        }

        public virtual Vector GetDirection(Point lookFrom)
        {
            return Vectors.Empty;
        }

        /// <summary>
        /// IsVisualDropped takes isDropped when CanDrop agrees and its opposite otherwise; for
        /// example, isDropped true with CanDrop false leaves it false. IsBeginDropping stays set
        /// until EndDrop.
        /// </summary>
        public bool BeginDrop(DrawingDocumentItem item, bool isDropped)
        {
            IsBeginDropping = true;

            if (CanDrop(item, isDropped))
            {
                IsVisualDropped = isDropped;
                Invalidate(item);
                return true;
            }

            IsVisualDropped = !isDropped;
            Invalidate(item);

            return false;
        }

        public void EndDrop(DrawingDocumentItem item, bool cancel)
        {
            IsBeginDropping = false;

            if (cancel)
            {
                // Cancelling flips the dropped flag, undoing the value BeginDrop chose.
                IsVisualDropped = !IsVisualDropped;
            }

            Invalidate(item);
        }

        public bool Enter(DrawingDocumentItem item)
        {
            IsVisualEntered = true;
            IsVisualAccepted = CanEnter(item);

            Invalidate(item);

            return IsVisualAccepted;
        }

        public void Leave(DrawingDocumentItem item)
        {
            IsVisualEntered = false;
            IsVisualAccepted = false;

            Invalidate(item);
        }

        protected virtual bool CanEnter(DrawingDocumentItem item)
        {
            return true;
        }

        protected virtual bool CanDrop(DrawingDocumentItem item, bool isDropped)
        {
            return CanEnter(item);
        }

        /// <summary>
        /// The item may be null, but the container cast throws if Container is not a DrawingObject.
        /// </summary>
        private void Invalidate(DrawingDocumentItem item)
        {
            item?.InvalidateVisual();
            ((DrawingObject)Container).InvalidateVisual();
        }
    }
}
