/*
 * Panel that arranges each child over its whole final size and, for DevExpress GridControl or
 * GridPanel children, also pins their explicit Width and Height to that size with top-left content
 * alignment. The panel itself always claims the full size it is given.
 */
using System.Windows;
using Melnotro.Controls.Wpf;
using DevExpress.Xpf.Grid;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using VerticalAlignment = System.Windows.VerticalAlignment;

namespace Melnotro.BOM.Common.UI.Controls
{
    /// <summary>
    /// Grid control ignores ActualWidth/Height, which destroys <see cref="Fluid.HorzExpandControl"/> behavior.
    /// </summary>
    public class GridControlLimitSizeWorkaroundPanel : System.Windows.Controls.Panel
    {
        protected override Size ArrangeOverride(Size finalSize)
        {
            foreach (UIElement child in Children)
            {
                child.Arrange(new Rect(finalSize));
                if (child is GridControl || child is GridPanel)
                {
                    var grid = (System.Windows.Controls.Control)child;
                    // Skips the BeginInit/EndInit block when the grid already has exactly the
                    // panel's size.
                    if (grid.Width != finalSize.Width || grid.Height != finalSize.Height)
                    {
                        // grid.BeginInit and grid.EndInit are handed to TryFinally, which the
                        // using block disposes after the four property writes.
                        using (new TryFinally(grid.BeginInit, grid.EndInit))
                        {
                            grid.HorizontalContentAlignment = HorizontalAlignment.Left;
                            grid.VerticalContentAlignment = VerticalAlignment.Top;
                            grid.Width = finalSize.Width;
                            grid.Height = finalSize.Height;
                        }
                    }
                }
            }

            // Returns the whole final size whatever the children need.
            return finalSize;
        }
    }
}
