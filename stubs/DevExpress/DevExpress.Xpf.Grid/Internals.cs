// Stand-in for DevExpress.Xpf.Grid: layout and master-detail helpers that views subclass (DevExpress.Xpf.Grid, .Native, .Hierarchy).
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid.Native;

namespace DevExpress.Xpf.Grid
{
    /// <summary>Layout values of a grid view.</summary>
    public class GridViewInfo
    {
        public GridViewInfo(GridViewBase view) { View = view; }

        public GridViewBase View { get; }

        /// <summary>Width taken by group row indents: one indent per grouped column.</summary>
        public virtual double TotalGroupAreaIndent => (View.Grid?.GroupCount ?? 0) * 16;
    }

    public class GridTableViewBehavior : DataViewBehavior
    {
        private GridViewInfo viewInfo;

        public GridTableViewBehavior(TableView view) : base(view) { }

        public TableView GridTableView => (TableView)View;

        public GridViewInfo ViewInfo => viewInfo ?? (viewInfo = CreateViewInfo());

        protected virtual GridViewInfo CreateViewInfo() => new GridViewInfo(GridTableView);
    }

    public abstract class DetailDescriptorBase : DependencyObject
    {
    }

    public class DataControlDetailDescriptor : DetailDescriptorBase
    {
        public DataControlBase DataControl { get; set; }
    }

    public class MultiDetailDescriptor : DetailDescriptorBase
    {
        public ObservableCollection<DetailDescriptorBase> DetailDescriptors { get; } = new ObservableCollection<DetailDescriptorBase>();
    }

    /// <summary>Element holding the rows of a grid's data area.</summary>
    public class DataPresenter : ContentControl
    {
    }

    public class MasterRowsContainer : ObservableCollection<object>
    {
    }

    public class ItemCollection : ObservableCollection<object>
    {
    }
}

namespace DevExpress.Xpf.Grid.Native
{
    public abstract class DataViewBehavior
    {
        protected DataViewBehavior(DataViewBase view) { View = view; }

        public DataViewBase View { get; }
    }

    public class MasterNodeContainer
    {
    }

    /// <summary>Sizes banded columns when one is resized.</summary>
    public class BandedViewColumnsLayoutCalculator
    {
        public BandedViewColumnsLayoutCalculator(GridViewInfo viewInfo) { ViewInfo = viewInfo; }

        public GridViewInfo ViewInfo { get; }

        protected virtual void ApplyResizeCore(BaseColumn resizeColumn, double newWidth, double maxWidth, double indentWidth, bool correctWidths)
        {
            resizeColumn.Width = System.Math.Max(0, System.Math.Min(newWidth, maxWidth - indentWidth));
        }

        protected double GetColumnHeaderWidth(BaseColumn column) => double.IsNaN(column.ActualWidth) ? 0 : column.ActualWidth;
    }
}

namespace DevExpress.Xpf.Grid.Hierarchy
{
    /// <summary>Panel arranging the grid's rows.</summary>
    public class HierarchyPanel : StackPanel
    {
    }
}
