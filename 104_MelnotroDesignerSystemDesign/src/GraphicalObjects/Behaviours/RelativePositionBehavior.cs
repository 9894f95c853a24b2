/*
 * Defines relative positioning behaviours and the base classes that hold a behaviour's container
 * item. The non-generic RelativePositionBehavior declares operations on any DrawingDocumentItem.
 * The generic subclass accepts only items whose runtime type is exactly TItem and positions of
 * exactly TPosition, casts them, and forwards to typed abstract members. Host-bounds hooks default
 * to reporting no change and doing nothing. BehaviourBase and BehaviourBase<T> just keep the
 * container passed to InitializeContainer.
 */
using System;
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours
{
    public abstract class RelativePositionBehavior<TItem, TPosition> : RelativePositionBehavior,
        IRelativePositionProvider<TItem, TPosition>
        where TPosition : RelativePosition
        where TItem : DrawingDocumentItem
    {
        public virtual bool CanApplyRelativePosition(TItem item)
        {
            // Exact type equality: an instance of a class derived from TItem returns false.
            return item.GetType() == typeof (TItem);
        }

        public abstract TPosition GetRelativePosition(TItem item);

        public abstract void SetRelativePosition(TItem item, TPosition position);
        public abstract void ResetPosition(TItem item);

        public override bool CanApplyRelativePosition(DrawingDocumentItem item)
        {
            // Both the exact-type test and the typed check must pass. The typed check runs only
            // after the type is confirmed, so the cast cannot fail.
            return item.GetType() == typeof(TItem) && CanApplyRelativePosition((TItem)item);
        }

        public override RelativePosition GetRelativePosition(DrawingDocumentItem item)
        {
            // Items of any other type, including subclasses of TItem, cause an ArgumentException.
            if (item.GetType() != typeof (TItem))
            {
                throw new ArgumentException();
            }

            return GetRelativePosition((TItem) item);
        }

        public override void ResetPosition(DrawingDocumentItem item)
        {
            if (item.GetType() != typeof (TItem))
            {
                throw new ArgumentException();
            }

            ResetPosition((TItem)item);
        }

        public override void SetRelativePosition(DrawingDocumentItem item, RelativePosition position)
        {
            // A null position is ignored before any type check, so it never throws, even for an
            // item of the wrong type.
            if (position == null)
            {
                return;
            }

            // The position must also be exactly TPosition, not a subclass.
            if (item.GetType() != typeof (TItem) || position.GetType() != typeof (TPosition))
            {
                throw new ArgumentException();
            }

            SetRelativePosition((TItem) item, (TPosition) position);
        }
    }

    public abstract class RelativePositionBehavior : BehaviourBase, IRelativePositionProvider
    {
        public abstract RelativePosition GetRelativePosition(DrawingDocumentItem documentItem);

        public abstract void SetRelativePosition(DrawingDocumentItem item, RelativePosition position);

        public abstract void ResetPosition(DrawingDocumentItem item);

        public abstract bool CanApplyRelativePosition(DrawingDocumentItem item);

        /// <summary>
        /// By default a host bounds change is never reported as affecting this behaviour.
        /// </summary>
        public virtual bool IsHostBoundsChanged(ItemsHostDrawingDocumentItem hostItem, Rect bounds)
        {
            return false;
        }

        public virtual void ChangeHostBounds(ItemsHostDrawingDocumentItem hostItem, Rect bounds)
        { }
    }

    public abstract class BehaviourBase : IBehaviour
    {
        public DrawingDocumentItem Container { get; private set; }

        public void InitializeContainer(DrawingDocumentItem container)
        {
            Container = container;
        }
    }

    public abstract class BehaviourBase<T> : IBehaviour
        where T : DrawingDocumentItem
    {
        public T Container { get; private set; }

        public void InitializeContainer(T container)
        {
            Container = container;
        }

        public void InitializeContainer(DrawingDocumentItem container)
        {    
            // The cast throws InvalidCastException when the container is not a T.
            InitializeContainer((T)container);
        }
    }
}
