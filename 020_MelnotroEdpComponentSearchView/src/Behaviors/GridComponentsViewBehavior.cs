/*
 * Gives the SearchContextViewModel in a Grid's DataContext an IComponentsGridView wrapper around
 * that Grid. This lets the view model measure the grid without holding the control type directly.
 * The wrapper is installed whenever the DataContext changes and again when the grid is Loaded.
 * When the DataContext moves away from a view model, that view model's reference is cleared. The
 * wrapper works out row and column capacity from the table view's actual size, using its minimum
 * row height and a given item width. It returns null when the view is not a GridTableView or a
 * size is zero or NaN.
 */
using System;
using System.Windows;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.ComponentSearch.View.ViewModels;
using DevExpress.Mvvm.UI.Interactivity;

namespace Melnotro.Edp.ComponentSearch.View.Behaviors
{
    public class GridComponentsViewBehavior : Behavior<Grid>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.DataContextChanged += this.GridDataContextChanged;
            AssociatedObject.Loaded += GridLoaded;
        }

        /// <summary>
        /// Removes both subscriptions so that a detached behavior no longer writes wrappers into
        /// view models.
        /// </summary>
        protected override void OnDetaching()
        {
            AssociatedObject.DataContextChanged -= this.GridDataContextChanged;
            AssociatedObject.Loaded -= GridLoaded;            
            base.OnDetaching();
        }

        private void GridDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            SearchContextViewModel searchContextViewModel = e.OldValue as SearchContextViewModel;
            if (searchContextViewModel != null)
            {
                // Clears the reference on the old view model so it does not keep measuring a grid
                // it no longer belongs to.
                searchContextViewModel.ComponentsGridView = null;
            }

            searchContextViewModel = e.NewValue as SearchContextViewModel;
            if (searchContextViewModel != null)
            {
                searchContextViewModel.ComponentsGridView = new ComponentsGridViewWrapper(AssociatedObject);
            }
        }

        /// <summary>
        /// Installs a new wrapper even if one was already set from DataContextChanged; the new one
        /// replaces the old.
        /// </summary>
        private void GridLoaded(object sender, RoutedEventArgs e)
        {
            var searchContextViewModel = AssociatedObject.DataContext as SearchContextViewModel;
            if (searchContextViewModel != null)
            {                
                searchContextViewModel.ComponentsGridView = new ComponentsGridViewWrapper(AssociatedObject);
            }
        }

        internal class ComponentsGridViewWrapper : IComponentsGridView
        {
            public Grid Grid { get; }

            public ComponentsGridViewWrapper(Grid grid)
            {
                Grid = grid;
            }

            /// <summary>
            /// A partial row counts as a full row. For example, an ActualHeight of 205 with a
            /// RowMinHeight of 20 gives 10.25, which rounds up to 11.
            /// </summary>
            public int? MeasureNumberOfVisibleRows()
            {
                GridTableView view = this.Grid.View as GridTableView;
                if (view == null)
                {
                    return null;
                }

                double rowMinHeight = view.RowMinHeight;
                if (double.IsNaN(rowMinHeight) || rowMinHeight == 0)
                {
                    return null;
                }

                double actualHeight = view.ActualHeight;
                if (double.IsNaN(actualHeight) || actualHeight == 0)
                {
                    return null;
                }

                return Convert.ToInt32(Math.Ceiling(actualHeight / rowMinHeight));
            }

            /// <summary>
            /// A zero item width returns null rather than dividing by zero. For example, a width of
            /// 500 with items of 120 gives 4.17, which rounds up to 5.
            /// </summary>
            public int? MeasureNumberOfItemsByWidth(double itemWidth)
            {
                GridTableView view = this.Grid.View as GridTableView;
                if (view == null)
                {
                    return null;
                }

                if (itemWidth == 0)
                {
                    return null;
                }

                return Convert.ToInt32(Math.Ceiling(view.ActualWidth / itemWidth));
            }

            /// <summary>
            /// A null row measurement carries through as null. Otherwise the result is true when
            /// the grid has more visible rows than fit, for example 15 rows against 11 measured.
            /// </summary>
            public bool? IsScrollBarVisible()
            {
                int? rowCount = this.MeasureNumberOfVisibleRows();
                if (rowCount == null)
                {
                    return null;
                }

                return Grid.VisibleRowCount > rowCount.Value;
            }
        }
    }
}
