/*
 * Adapts the DevExpress grid drag-and-drop manager so rows dropped on a grid are appended to that
 * grid's ItemsSource list, and so rows dragged onto empty space can optionally be removed from
 * their source list. The drop marker is drawn through its own adorner attached to the hovered
 * element, not through the base mechanism. HideDropMarker tears down the adorner, the layer
 * reference and the marker control together, and ShowDropMarker rebuilds them, so the two must
 * stay paired. The nested drag source returns the removing empty target only when AllowDragRemove
 * is set on the manager.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.DragDrop;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Melnotro.BOM.Common.UI.Columns
{
    class GridDragDropManagerEx : GridDragDropManager
    {
        /// <summary>
        /// Defaults to false, so dropping outside any grid leaves the source list untouched unless
        /// this is enabled.
        /// </summary>
        public static readonly DependencyProperty AllowDragRemoveProperty =
            DependencyProperty.Register("AllowDragRemove", typeof(bool), typeof(GridDragDropManagerEx), new PropertyMetadata(false));

        public bool AllowDragRemove
        {
            get { return (bool)GetValue(AllowDragRemoveProperty); }
            set { SetValue(AllowDragRemoveProperty, value); }
        }

        public TableDropMarkerControl DropMarkerControl
        {
            get { return MarkerControl; }
            set { MarkerControl = value; }
        }


        private AdornerContainer adorner;
        private AdornerLayer adornerLayer;

        public GridDragDropManagerEx() : base()
        {
            DragLeave += OnDragLeave;
            Drop += OnDrop;
        }

        private void OnDrop(object sender, GridDropEventArgs e)
        {
            foreach (var item in e.SourceManager.DraggingRows)
                (e.Manager.View.DataControl.ItemsSource as IList).Add(item);
            // Marks the drop as handled so the base manager does not process the same rows again.
            e.Handled = true;

            HideDropMarker();
        }

        private void OnDragLeave(object sender, DragLeaveEventArgs e)
        {
            HideDropMarker();
        }

        public void HideDropMarkerPublic()
        {
            HideDropMarker();
        }

        public override void ShowDropMarker(UIElement element, TableDragIndicatorPosition dragIndicatorPosition)
        {
            if ((dragIndicatorPosition != TableDragIndicatorPosition.NotAllowed) &&
                (dragIndicatorPosition != TableDragIndicatorPosition.Cancel))
            {
                // With CanShowDropMarker returning false here, this early return is never taken,
                // and every call falls through to hide and rebuild the marker.
                if (IsDropMarkerVisible && CanShowDropMarker())
                    return;
            }

            HideDropMarker();

            if (DropMarkerControl == null)
                DropMarkerControl = CreateDropMarkerControl();

            // After HideDropMarker the adorner is null, so a new one is built for any non-null
            // element; a null element leaves the marker control created but not attached.
            if ((adorner == null) || (adorner.AdornedElement != element))
            {
                if (element != null)
                {
                    adorner = new MyAdorner(element, DropMarkerControl);
                    adornerLayer = AdornerLayer.GetAdornerLayer(element);
                    adornerLayer.Add(adorner);
                }
            }

            DropMarkerControl.DragIndicatorPosition = dragIndicatorPosition;
        }

        protected override bool CanShowDropMarker()
        {
            return false;
        }

        protected override void HideDropMarker()
        {
            if (adorner != null)
            {
                adornerLayer.Remove(adorner);
                adorner = null;
                adornerLayer = null;
                // Clearing the control makes the next ShowDropMarker build a fresh one through
                // CreateDropMarkerControl.
                DropMarkerControl = null;
            }
        }

        protected override TableDropMarkerControl CreateDropMarkerControl()
        {
            // Hit testing is off so the marker does not catch the mouse and disturb drag-over
            // detection on the grid beneath it.
            return new TableDropMarkerControl { IsHitTestVisible = false };
        }

        protected override ISupportDragDrop CreateDragSource(DataViewDragDropManager dataViewDragDropManager)
        {
            return new GridDragSourceEx(dataViewDragDropManager);
        }

        class GridDragSourceEx : GridDragSource, ISupportDragDrop
        {
            public GridDragSourceEx(DragDropManagerBase dragDropManager) : base(dragDropManager) { }

            IDropTarget ISupportDragDrop.CreateEmptyDropTarget()
            {
                // The cast holds because CreateDragSource is where this source is created, and it
                // always passes a GridDragDropManagerEx; returning null means an empty area
                // accepts no drop.
                if (((GridDragDropManagerEx)dragDropManager).AllowDragRemove)
                    return new EmptyDropTarget((GridDragDropManager)dragDropManager);
                return null;
            }
        }

        class EmptyDropTarget : IDropTarget
        {
            private readonly GridDragDropManager dragManager;
            public EmptyDropTarget(GridDragDropManager manager)
            {
                dragManager = manager;
            }

            public void Drop(UIElement source, Point pt)
            {
                // Removes the dragged rows from the source grid's own list; a non-IList
                // ItemsSource makes the drop do nothing.
                var list = ((GridControl)source).ItemsSource as IList;
                if (list == null)
                    return;

                foreach (var item in dragManager.DraggingRows)
                    list.Remove(item);
            }
            public void OnDragLeave()
            {
            }

            public void OnDragOver(UIElement source, Point pt)
            {
            }
        }

        class MyAdorner : AdornerContainer
        {
            public MyAdorner(UIElement adornedElement, UIElement child)
                : base(adornedElement, child)
            {
                // The adorner ignores input, as does its marker child, so it never blocks events
                // meant for the adorned element.
                IsHitTestVisible = false;
            }

            /// <summary>
            /// Draws nothing itself; only the hosted marker control is visible.
            /// </summary>
            protected override void OnRender(DrawingContext drawingContext)
            {
            }
        }
    }
}
