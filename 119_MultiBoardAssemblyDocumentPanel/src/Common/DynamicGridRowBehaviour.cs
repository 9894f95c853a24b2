/*
 * Sizes Grid rows around expander content. Once AutoRows is set, each layout pass finds rows not
 * yet set up, stores their expanded height, collapsed minimum and expanded minimum as a
 * GridRowStateData in the row's Tag, and ties the row to the first Expander inside its element.
 * That expander's Expanded, Collapsed and IsVisibleChanged events then switch the row between a
 * pinned collapsed height, its stored height, and Auto while the expander is hidden.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Melnotro.Controls.Wpf;
using MultiBoardAssembly.DocumentPanel.ViewModels;
using Expander = Melnotro.Controls.Wpf.Expander;
using Grid = System.Windows.Controls.Grid;

namespace MultiBoardAssembly.DocumentPanel.Common
{
    public class DynamicGridRowBehaviour
    {
        public static readonly DependencyProperty AutoRowsProperty = DependencyProperty.RegisterAttached(
            "AutoRows", typeof(bool), typeof(DynamicGridRowBehaviour), new PropertyMetadata(false, OnAutoRowsPropertyChanged));

        /// <summary>
        /// String in GridLengthConverter syntax, such as "Auto", "150" or "2*", giving the height a
        /// row returns to when its expander opens.
        /// </summary>
        public static readonly DependencyProperty GridLengthProperty = DependencyProperty.RegisterAttached(
            "GridLength", typeof(string), typeof(DynamicGridRowBehaviour), new PropertyMetadata());

        private static GridLengthConverter gridLengthConverter = new GridLengthConverter();

        public static bool GetAutoRows(DependencyObject d)
        {
            return (bool) d.GetValue(AutoRowsProperty);
        }

        public static void SetAutoRows(DependencyObject d, bool value)
        {
            d.SetValue(AutoRowsProperty, value);
        }

        public static string GetGridLength(DependencyObject d)
        {
            return (string) d.GetValue(GridLengthProperty);
        }

        public static void SetGridLength(DependencyObject d, string value)
        {
            d.SetValue(GridLengthProperty, value);
        }

        /// <summary>
        /// Uses the item's own GridLength when it is set, otherwise the first descendant
        /// FindVisualChildren returns that has one; with neither, the row defaults to Auto.
        /// Example: a child carrying "2*" yields a star length of 2.
        /// </summary>
        private static GridLength GetRowGridLengthDefined(DependencyObject gridItem)
        {
            var element = gridItem;
            var rowDefinition = new GridLength(1, GridUnitType.Auto);

            if (gridItem.GetValue(GridLengthProperty) == null)
            {
                element = gridItem.FindVisualChildren(
                        item => item.GetValue(GridLengthProperty) != null,
                        container => container.GetValue(GridLengthProperty) == null)
                    .FirstOrDefault();
            }

            if (element != null)
            {
                rowDefinition = (GridLength) gridLengthConverter.ConvertFrom(element.GetValue(GridLengthProperty));
            }

            return rowDefinition;
        }

        /// <summary>
        /// Binds the row to the first Expander among the item's visual descendants; a row without
        /// one keeps its initial state.
        /// </summary>
        private static void SetExpanderBehaviour(DependencyObject gridItem, RowDefinition rowDefinition)
        {
            var expander = gridItem.FindVisualChildren<Expander>().FirstOrDefault();
            if (expander == null)
            {
                return;
            }

            expander.IsVisibleChanged += (sender, args) => UpdateRowDefinitionState(sender, rowDefinition);
            expander.Collapsed += (sender, args) => UpdateRowDefinitionState(sender, rowDefinition);
            expander.Expanded += (sender,  args) => UpdateRowDefinitionState(sender, rowDefinition);
            // Applies the expander's current state at once, so a row whose expander starts
            // collapsed or hidden is sized before any event fires.
            UpdateRowDefinitionState(expander, rowDefinition);
        }

        private static void UpdateRowDefinitionState(object sender, RowDefinition rowDefinition)
        {
            var expander = sender as Expander;
            var rowState = (GridRowStateData) rowDefinition.Tag;
            // Rows whose MinHeight was not positive at setup are never resized.
            if (rowState.CollapsedMinHeight <= 0 || expander == null)
            {
                return;
            }

            var isExpanderExpanded = expander.IsExpanded;
            if (!expander.IsVisible)
            {
                rowState.Height = rowDefinition.Height;
                rowDefinition.MinHeight = 0;
                rowDefinition.Height = GridLength.Auto;
            }
            else
            if (isExpanderExpanded)
            {
                // Expanded: with ExpandedMinHeight 100 and a stored 2*, the row gets MinHeight
                // 100, no maximum and height 2*.
                rowDefinition.MinHeight = rowState.ExpandedMinHeight;
                rowDefinition.MaxHeight = double.PositiveInfinity;
                rowDefinition.Height = rowState.Height;
            }
            else
            {
                // Collapsed: the current height is saved, and with CollapsedMinHeight 24 the row
                // is pinned at exactly 24 pixels.
                rowState.Height = rowDefinition.Height;
                rowDefinition.MinHeight = rowState.CollapsedMinHeight;
                rowDefinition.MaxHeight = rowState.CollapsedMinHeight;
                rowDefinition.Height = new GridLength(rowState.CollapsedMinHeight);
            }
        }

        private static void OnAutoRowsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = d as Grid;
            // Checked on each layout pass; items whose visual tree is not built yet are skipped
            // here and picked up on a later pass.
            grid.LayoutUpdated += (s, e2) =>
            {
                var children = grid.Children.OfType<UIElement>().ToArray();
                foreach (var item in children)
                {
                    var rowIndex = Grid.GetRow(item);
                    if (rowIndex < 0 || rowIndex >= grid.RowDefinitions.Count)
                    {
                        continue;
                    }

                    var rowDefinition = grid.RowDefinitions[rowIndex];
                    // A non-null Tag marks a row already set up, so each row is initialised once,
                    // by the first child met in it.
                    if (rowDefinition.Tag != null || VisualTreeHelper.GetChildrenCount(item) == 0)
                    {
                        continue;
                    }

                    var child = VisualTreeHelper.GetChild(item, 0) as FrameworkElement;
                    // CollapsedMinHeight is the MinHeight the row has now; ExpandedMinHeight is
                    // the MinHeight of the first visual child's view model, or 0 when that
                    // DataContext is not a MultiboardViewModelBase.
                    var rowState = new GridRowStateData
                    {
                        Height = GetRowGridLengthDefined(item),
                        CollapsedMinHeight = rowDefinition.MinHeight,
                        ExpandedMinHeight = (child?.DataContext as MultiboardViewModelBase)?.MinHeight ?? 0
                    };
                    // The Tag must be set before SetExpanderBehaviour, whose immediate state
                    // update reads it.
                    rowDefinition.Tag = rowState;

                    SetExpanderBehaviour(item, rowDefinition);
                }
            };
        }

        public class GridRowStateData
        {
            public double CollapsedMinHeight { get; set; }
            public double ExpandedMinHeight { get; set; }
            public GridLength Height { get; set; }
            public Expander Expander { get; set; }
        }
    }
}
