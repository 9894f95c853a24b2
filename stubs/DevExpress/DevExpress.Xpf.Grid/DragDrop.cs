// Stand-in for DevExpress.Xpf.Grid (DevExpress.Xpf.Grid.DragDrop): drag-drop manager for grid rows. It holds the dragged rows and the drop marker; it starts no drag of its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;

namespace DevExpress.Xpf.Grid.DragDrop
{
    public enum TableDragIndicatorPosition { None, Top, Bottom, InRow, NotAllowed, Cancel }

    public delegate void GridDropEventHandler(object sender, GridDropEventArgs e);

    public class TableDropMarkerControl : Control
    {
        public static readonly DependencyProperty DragIndicatorPositionProperty = DependencyProperty.Register("DragIndicatorPosition", typeof(TableDragIndicatorPosition), typeof(TableDropMarkerControl));

        public TableDragIndicatorPosition DragIndicatorPosition { get => (TableDragIndicatorPosition)GetValue(DragIndicatorPositionProperty); set => SetValue(DragIndicatorPositionProperty, value); }
    }

    public class DataViewDragDropManager : DragDropManagerBase
    {
        public DataViewBase View { get; set; }
        public IList DraggingRows { get; set; } = new List<object>();
    }

    public class GridDragDropManager : DataViewDragDropManager
    {
        public GridDragDropManager() { }

        protected TableDropMarkerControl MarkerControl { get; set; }
        protected bool IsDropMarkerVisible => MarkerControl != null && MarkerControl.DragIndicatorPosition != TableDragIndicatorPosition.None;

        public event DragLeaveEventHandler DragLeave;
        public event GridDropEventHandler Drop;

        public virtual void ShowDropMarker(UIElement element, TableDragIndicatorPosition dragIndicatorPosition)
        {
            if (MarkerControl == null) MarkerControl = CreateDropMarkerControl();
            MarkerControl.DragIndicatorPosition = dragIndicatorPosition;
        }

        protected virtual bool CanShowDropMarker() => true;

        protected virtual void HideDropMarker()
        {
            if (MarkerControl != null) MarkerControl.DragIndicatorPosition = TableDragIndicatorPosition.None;
        }

        protected virtual TableDropMarkerControl CreateDropMarkerControl() => new TableDropMarkerControl();

        protected virtual ISupportDragDrop CreateDragSource(DataViewDragDropManager dataViewDragDropManager) => new GridDragSource(dataViewDragDropManager);
    }

    public class GridDragSource : ISupportDragDrop
    {
        protected readonly DragDropManagerBase dragDropManager;

        public GridDragSource(DragDropManagerBase dragDropManager) { this.dragDropManager = dragDropManager; }

        IDropTarget ISupportDragDrop.CreateEmptyDropTarget() => null;
    }

    public class GridDropEventArgs : RoutedEventArgs
    {
        public GridDropEventArgs(GridDragDropManager sourceManager, GridDragDropManager manager) { SourceManager = sourceManager; Manager = manager; }
        public GridDragDropManager SourceManager { get; }
        public GridDragDropManager Manager { get; }
    }

    public class GridDragOverEventArgs : GridDropEventArgs
    {
        public GridDragOverEventArgs(GridDragDropManager sourceManager, GridDragDropManager manager) : base(sourceManager, manager) { AllowDrop = true; }
        public bool AllowDrop { get; set; }
    }
}
