/*
 * Attached NumRows property that rebuilds a Grid's rows whenever it changes. Each row is fixed at
 * 20 units with a shared-size group named by its index, so grids in the same shared-size scope
 * line up row by row.
 */
using System.Windows;
using System.Windows.Controls;

namespace Melnotro.Edp.PartSearch.Views.Common.Infrastructure
{
    public class GridHelper : DependencyObject
    {
        public static readonly DependencyProperty NumRowsProperty =
            DependencyProperty.RegisterAttached("NumRows", typeof(int), typeof(GridHelper), new PropertyMetadata
            {
                DefaultValue = -1,
                PropertyChangedCallback = (o, e) => OnNumRowsChanged((Grid)o, (int)e.NewValue)
            });

        private const double FixWpfGlitchesRowHeight = 20.0;

        private static void OnNumRowsChanged(Grid grid, int rowCount)
        {
            // Existing rows are always removed first, so zero or a negative count leaves the grid
            // with no row definitions.
            grid.RowDefinitions.Clear();

            for (var i = 0; i < rowCount; i++)
            {
                // NumRows set to 3 yields rows in groups _Row0, _Row1 and _Row2, each 20 high.
                var rowDef = new RowDefinition
                {
                    Height = new GridLength(FixWpfGlitchesRowHeight),
                    MinHeight = FixWpfGlitchesRowHeight,
                    SharedSizeGroup = $"_Row{i}"
                };
                grid.RowDefinitions.Add(rowDef);
            }
        }

        public static void SetNumRows(DependencyObject obj, int dimension)
        {
            obj.SetValue(NumRowsProperty, dimension);
        }

        public static int GetNumRows(DependencyObject obj)
        {
            return (int)obj.GetValue(NumRowsProperty);
        }
    }
}
