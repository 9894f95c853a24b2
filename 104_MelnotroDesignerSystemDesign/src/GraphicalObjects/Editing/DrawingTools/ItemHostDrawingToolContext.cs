/*
 * Tracks which drawing item can act as a host for the current tool, meaning an item that carries
 * an IDragDropHost behaviour. It also tracks the connect direction and position that behaviour
 * reports for a "look from" point on the page. The parameterless constructor registers handlers so
 * that a single hit test, an array of hit tests, or another context can update the state. The
 * other constructor fixes a host and point directly. Host changes go through
 * SetHostFromDrawingItem, while point changes recompute direction and/or position only while a
 * host is set. ValidHost combines these into one check.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.Interfaces.UI;

#endregion

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.DrawingTools
{
    public class ItemHostDrawingToolContext : DrawingToolContextBase
    {
        /// <summary>
        /// When null, the first hit test's item is used as the host candidate.
        /// </summary>
        private Func<IEnumerable<DrawingDocumentItem>, DrawingDocumentItem> hostSelector;

        public ItemHostDrawingToolContext()
        {
            this.RegisterSourceHandler<DrawingHitTestResult>(this.Update);
            this.RegisterSourceHandler<DrawingHitTestResult[]>(this.Update);
            this.RegisterSourceHandler<ItemHostDrawingToolContext>(this.Update);
        }

        /// <summary>
        /// Registers no source handlers; host must carry an IDragDropHost behaviour, since the two
        /// calls below use it without a null check.
        /// </summary>
        public ItemHostDrawingToolContext(DrawingDocumentItem host, Point lookFrom)
        {
            this.SetHostFromDrawingItem(host);

            this.HostConnectDirection = HostDragDropBehaviour.GetDirection(lookFrom);
            this.HostConnectPosition = HostDragDropBehaviour.GetObservablePoint(lookFrom);
            this.LookFrom = lookFrom;
        }

        public IDragDropHost HostDragDropBehaviour { get; private set; }

        public DrawingDocumentItem Host { get; private set; }

        public Vector HostConnectDirection { get; private set; }

        public Point? HostConnectPosition { get; private set; }

        public Point LookFrom { get; private set; }

        public DrawingDocumentItem Target { get; private set; }

        /// <summary>
        /// True when a host and position exist and the pointer has either not entered the host
        /// visually, or entered and been accepted. IsVisualEntered true with IsVisualAccepted false
        /// gives false.
        /// </summary>
        public bool ValidHost => Host != null && HostConnectPosition.HasValue && (HostDragDropBehaviour?.IsVisualEntered == false || (HostDragDropBehaviour?.IsVisualAccepted ?? false));

        /// <summary>
        /// Changes LookFrom and direction but not HostConnectPosition; SetPositionLookFrom changes
        /// only the position, and SetLookFrom changes all three.
        /// </summary>
        public void SetDirectionLookFrom(Point point)
        {
            this.LookFrom = point;

            if (this.Host != null)
            {
                this.HostConnectDirection = HostDragDropBehaviour.GetDirection(point);
            }
        }

        public void SetHost(DrawingDocumentItem item)
        {
            this.SetHostFromDrawingItem(item);
        }

        public void SetHostSelector(Func<IEnumerable<DrawingDocumentItem>, DrawingDocumentItem> hostSelector)
        {
            this.hostSelector = hostSelector;
        }

        public void SetPositionLookFrom(Point point)
        {
            // Without a host the previous position is kept unchanged.
            if (this.Host != null)
            {
                this.HostConnectPosition = HostDragDropBehaviour.GetObservablePoint(point);
            }
        }

        public void SetTarget(DrawingDocumentItem target)
        {
            this.Target = target;
        }

        private void SetLookFrom(Point point)
        {
            this.LookFrom = point;

            if (this.Host != null)
            {
                this.HostConnectDirection = HostDragDropBehaviour.GetDirection(point);
                this.HostConnectPosition = HostDragDropBehaviour.GetObservablePoint(point);
            }
        }

        private void SetHostFromDrawingItem(DrawingDocumentItem item)
        {
            // A null item, or one without the behaviour, clears Host; direction and position from
            // an earlier host are not reset here.
            HostDragDropBehaviour = item?.GetBehaviours().OfType<IDragDropHost>().FirstOrDefault();

            if (HostDragDropBehaviour != null)
            {
                Host = item;
            }
            else
            {
                Host = null;
            }
        }

        private void Update(DrawingHitTestResult hitTest)
        {
            // A null hit test clears the host but leaves LookFrom and the connect values as they
            // were.
            this.SetHostFromDrawingItem(hitTest?.DrawingItem);

            if (hitTest != null)
            {
                this.SetLookFrom(hitTest.PointOnPage);
            }
        }

        private void Update(DrawingHitTestResult[] hitTests)
        {
            var firstResult = hitTests.FirstOrDefault();

            // The selector only sees non-null items, and LookFrom still comes from the first
            // result even when the selector picks another item; an empty array clears the host.
            this.SetHostFromDrawingItem(this.hostSelector == null ? hitTests.FirstOrDefault()?.DrawingItem : this.hostSelector(hitTests.Where(c => c.DrawingItem != null).Select(c => c.DrawingItem)));

            if (firstResult != null)
            {
                this.SetLookFrom(firstResult.PointOnPage);
            }
        }

        /// <summary>
        /// Copies every field directly, skipping the behaviour lookup; this context's hostSelector
        /// is kept.
        /// </summary>
        private void Update(ItemHostDrawingToolContext newContext)
        {
            this.Host = newContext.Host;
            this.Target = newContext.Target;
            this.LookFrom = newContext.LookFrom;
            this.HostConnectPosition = newContext.HostConnectPosition;
            this.HostConnectDirection = newContext.HostConnectDirection;
            this.HostDragDropBehaviour = newContext.HostDragDropBehaviour;
        }
    }
}
