using Melnotro.Edp.ComponentSearch.View.ViewModels;
using Melnotro.Edp.Search.Common.X2;
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using ItemCollection = DevExpress.Xpf.Grid.ItemCollection;
using Melnotro.Controls.Wpf;
using System.Windows.Controls;

namespace Melnotro.Edp.ComponentSearch.View.CustomControl
{
    /// <summary>
    /// TableView modified to forward Click on column header to SortCommand passing set of changed columns to it.
    /// </summary>
    public class TableViewEx : GridTableView
    {
        /// <summary>
        /// VisibleColumns has no change event of its own, so the dependency property descriptor
        /// supplies the notification.
        /// </summary>
        public TableViewEx()
        {
            var descriptor = DependencyPropertyDescriptor.FromProperty(VisibleColumnsProperty, typeof(GridTableView));
            // Track changes in collection of visible columns.
            descriptor.AddValueChanged(this, OnVisibleColumnsChanged);
            // Stop tracking while unloaded and resume tracking when loaded again.
            Loaded += (s, e) =>
            {
                descriptor.RemoveValueChanged(this, OnVisibleColumnsChanged);
                descriptor.AddValueChanged(this, OnVisibleColumnsChanged);
            };
            Unloaded += (s, e) => descriptor.RemoveValueChanged(this, OnVisibleColumnsChanged);
        }

        /// <summary>
        /// Gets or sets a command which is executed to sort columns.
        /// This command is executed instead of producing sorting directly. So it is 
        /// responsibility of view model or other command receiver to change columns sorting order,
        /// use ColumnManager for example.
        /// The command parameter is a set of changed column's view models.
        /// </summary>
        public ICommand SortCommand
        {
            get { return (ICommand)GetValue(SortCommandProperty); }
            set { SetValue(SortCommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets a command which executes on changing visible columns collection
        /// by user. This command takes parameter of type IList<ColumnViewModel>.
        /// </summary>
        public ICommand VisibleColumnsChangedCommand
        {
            get { return (ICommand)GetValue(VisibleColumnsChangedCommandProperty); }
            set { SetValue(VisibleColumnsChangedCommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets an object that handles saving and restoring visual state of the grid. Currently grouping state only.
        /// </summary>
        public GridVisualStateManager VisualStateManager
        {
            get { return (GridVisualStateManager)GetValue(VisualStateManagerProperty); }
            set { SetValue(VisualStateManagerProperty, value); }
        }

        /// <summary>
        /// The base method is not called, so the grid never sorts by itself; the view model owns
        /// the sort order.
        /// </summary>
        protected override void OnColumnHeaderClick(ColumnBase column, bool isShift, bool isCtrl)
        {
            // A missing or disabled command turns header clicks into no-ops.
            if (SortCommand == null || !SortCommand.CanExecute(null))
                return;

            // A bit hacky. But now GridView neither stores nor passes on information about sorting mode
            // between Single and Multiple sorting. The only way to know is to recollect sorting values again
            // before updating them. These values are passed as parameters of notification event. So the order
            // of calls is silly: first notify host to update bindings, than host reads updated data from bindings.
            // But, changing it to receive data in event and post data out to sender is the purpose for another task.
            var ivm = column.DataContext as ColumnViewModel;
            // Every column must be bound to a ColumnViewModel, and any other context fails loudly.
            if (ivm == null)
                throw new ArgumentException("Unexpected DataContext type");

            // A grouped column flips its group order and leaves its plain sort order alone.
            if (ivm.IsGrouped())
            {
                ivm.GroupSortOrder = ivm.GroupSortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
            }
            else if (ivm.SortOrder == ColumnSortOrder.None)
            {
                // An unsorted column always starts as Ascending, and later clicks toggle between
                // Ascending and Descending.
                ivm.SortOrder = ColumnSortOrder.Ascending;
            }
            else
            {
                ivm.SortOrder = ivm.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
            }

            // Shift is passed on so that the receiver can choose between single-column and
            // multi-column sorting; Ctrl is ignored.
            var args = new ColumnSortEventArgs()
            {
                ColumnName = column.FieldName,
                IsShiftPressed = isShift
            };

            SortCommand.Execute(args);
        }

        private static void GroupingStateManagerChanged(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var gridView = (TableViewEx) dependencyObject;
            if (gridView.VisualStateManager != null)
            {
                // Keeps the manager bound to this view's grid whenever a new manager is assigned.
                gridView.VisualStateManager.AttachedGrid = gridView.Grid;
            }
        }

        private void OnVisibleColumnsChanged(object sender, EventArgs e)
        {
            // Columns whose DataContext is not a ColumnViewModel appear as null entries in the
            // list.
            VisibleColumnsChangedCommand?.Execute(VisibleColumns.Select(c => c.DataContext as ColumnViewModel).ToList());
        }

        public static readonly DependencyProperty SortCommandProperty =
            DependencyProperty.Register(
                "SortCommand",
                typeof(ICommand), typeof(TableViewEx), new PropertyMetadata(null));

        public static readonly DependencyProperty VisibleColumnsChangedCommandProperty =
            DependencyProperty.Register(
                "VisibleColumnsChangedCommand",
                typeof(ICommand), typeof(TableViewEx), new PropertyMetadata(null));

        public static readonly DependencyProperty VisualStateManagerProperty =
            DependencyProperty.Register(
                "VisualStateManager",
                typeof(GridVisualStateManager), typeof(TableViewEx),
                new PropertyMetadata(null, GroupingStateManagerChanged));
    }
}
