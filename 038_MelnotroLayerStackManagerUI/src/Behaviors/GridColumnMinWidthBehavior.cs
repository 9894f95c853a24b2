/*
 * Keeps the fixed-size column of a two-column Grid from squeezing its star-sized neighbour below
 * that neighbour's MinWidth. On every SizeChanged, it caps the non-star column's MaxWidth at the
 * available width minus the star column's MinWidth. Grids with any other column count, or with
 * both or neither column star-sized, are left unchanged.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace Melnotro.LayerStackManager.UI.Behaviors
{
    public class GridColumnMinWidthBehavior : Behavior<Grid>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.SizeChanged += Grid_SizeChanged;            
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            if (AssociatedObject != null)
            {
                AssociatedObject.SizeChanged -= Grid_SizeChanged;
            }
        }

        private void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {            
            SetNonStarredColumnMaxWidth();
        }

        private void SetNonStarredColumnMaxWidth()
        {
            var grid = AssociatedObject;
            var columnDefinitions = grid.ColumnDefinitions;

            if (columnDefinitions.Count == 2)
            {                
                if (columnDefinitions[1].Width.IsStar)
                {                    
                    if (!columnDefinitions[0].Width.IsStar)
                    {                        

                        // The available width is the parent's ActualWidth, but only when the
                        // parent is a FrameworkElement wider than the star column's MinWidth. For
                        // example, a parent 500 wide and a MinWidth of 200 give column 0 a
                        // MaxWidth of 300.
                        if (AssociatedObject.Parent is FrameworkElement parent && parent.ActualWidth > columnDefinitions[1].MinWidth)
                        {
                            var maxWidth = parent.ActualWidth - columnDefinitions[1].MinWidth;
                            columnDefinitions[0].MaxWidth = maxWidth;
                        }
                        else
                        {
                            // The fallback is kept at zero or above when the grid is narrower than
                            // MinWidth, since a negative MaxWidth is rejected by WPF.
                            var maxWidth = System.Math.Max(0, grid.RenderSize.Width - columnDefinitions[1].MinWidth);
                            columnDefinitions[0].MaxWidth = maxWidth;
                        }
                    }
                }

                // Mirror case with the star column on the left, where column 1 is capped using
                // column 0's MinWidth. In the fallback, a 150-wide grid with a MinWidth of 200
                // gives Max(0, -50), which is 0.
                if (columnDefinitions[0].Width.IsStar)
                {
                    if (!columnDefinitions[1].Width.IsStar)
                    {
                        if (AssociatedObject.Parent is FrameworkElement parent && parent.ActualWidth > columnDefinitions[0].MinWidth)
                        {
                            var maxWidth = parent.ActualWidth - columnDefinitions[0].MinWidth;
                            columnDefinitions[1].MaxWidth = maxWidth;
                        }
                        else
                        {
                            var maxWidth = System.Math.Max(0, grid.RenderSize.Width - columnDefinitions[0].MinWidth);
                            columnDefinitions[1].MaxWidth = maxWidth;
                        }
                    }
                }
            }
        }
    }
}
