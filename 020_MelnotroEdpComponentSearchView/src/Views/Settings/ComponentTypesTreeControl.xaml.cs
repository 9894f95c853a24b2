/*
 * Code-behind for a three-column component-type tree with name, template and folder columns. It
 * makes the control take keyboard focus once loaded, and it focuses a tree item on right-click. On
 * each context-menu open, it enables submenu parents from their children's command state. The
 * template and folder column resizers call CanApplyDelta before changing widths, so the column
 * that would shrink stays above its MinWidth.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Melnotro.Edp.ComponentSearch.View.Views.Settings
{
    /// <summary>
    /// Interaction logic for ComponentTypesTreeControl.xaml
    /// </summary>
    public partial class ComponentTypesTreeControl : UserControl
    {
        #region Dependency Properties

        /// <summary>
        /// Registers a double with a default of 190 device-independent units; the folder width
        /// below uses the same default.
        /// </summary>
        public static readonly DependencyProperty TemplateColumnWidthProperty =
            DependencyProperty.Register("TemplateColumnWidth", typeof(double), typeof(ComponentTypesTreeControl), new FrameworkPropertyMetadata(190d));

        public static readonly DependencyProperty FolderColumnWidthProperty =
            DependencyProperty.Register("FolderColumnWidth", typeof(double), typeof(ComponentTypesTreeControl), new FrameworkPropertyMetadata(190d));

        public double TemplateColumnWidth
        {
            get { return (double)GetValue(TemplateColumnWidthProperty); }
            set { SetValue(TemplateColumnWidthProperty, value); }
        }

        public double FolderColumnWidth
        {
            get { return (double)GetValue(FolderColumnWidthProperty); }
            set { SetValue(FolderColumnWidthProperty, value); }
        }

        #endregion

        #region Constructors

        public ComponentTypesTreeControl()
        {
            InitializeComponent();

            // Keyboard.Focus only succeeds on a focusable element, so this must be set before the
            // Loaded handler runs.
            Focusable = true;

            Loaded += (s, e) => Keyboard.Focus(this);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Focusing a TreeViewItem also selects it in WPF, so a right-click selects the clicked
        /// item. Marking the event handled stops further mouse-down processing.
        /// </summary>
        private void TreeViewItemMouseRightButtonDown(object sender, MouseEventArgs e)
        {
            if (sender is TreeViewItem item)
            {
                item.Focus();
                e.Handled = true;
            }
        }
        
        /// <summary>
        /// Each parent item with children starts disabled. It is enabled when any child is a
        /// visible MenuItem whose Command can execute with a null parameter. Items with no children
        /// keep their current state, and children that are not MenuItems are skipped.
        /// </summary>
        private void TreeViewItemMenu_OnOpened(object sender, RoutedEventArgs e)
        {
            if (!(sender is ContextMenu contextMenu))
            {
                return;
            }

            foreach (var item in contextMenu.Items)
            {
                if (item is MenuItem menuItem && !menuItem.Items.IsEmpty)
                {
                    menuItem.IsEnabled = false;
                    foreach (var subMenuItem in menuItem.Items)
                    {
                        if (subMenuItem is MenuItem subMenu && subMenu.Command.CanExecute(null) && subMenu.Visibility == Visibility.Visible)
                        {
                            menuItem.IsEnabled = true;
                            // Only this submenu's scan stops here; later submenu parents in this
                            // menu are still evaluated.
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Dragging right, a positive delta, narrows the template column by the same amount. For
        /// example, a 190 width with a delta of +20 becomes 170 if that stays above its MinWidth. A
        /// negative delta is checked against the name column instead.
        /// </summary>
        private void TemplateColumnResizerOnDragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            if (Mouse.LeftButton == MouseButtonState.Pressed && CanApplyDelta(NameColumn, TemplateColumn, e.HorizontalChange))
            {
                TemplateColumn.Width = new GridLength(TemplateColumn.ActualWidth - e.HorizontalChange);
            }
        }
        /// <summary>
        /// The template column gains what the folder column loses, so their combined width is
        /// unchanged. For example, 190 and 190 with a delta of -30 become 160 and 220.
        /// </summary>
        private void FolderColumnResizerOnDragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            if (Mouse.LeftButton == MouseButtonState.Pressed && CanApplyDelta(TemplateColumn, FolderColumn, e.HorizontalChange))
            {
                TemplateColumn.Width = new GridLength(TemplateColumn.ActualWidth + e.HorizontalChange);
                FolderColumn.Width = new GridLength(FolderColumn.ActualWidth - e.HorizontalChange);
            }
        }
        /// <summary>
        /// Only the column that would shrink is checked: the left one for a negative delta, the
        /// right one otherwise. The comparison is strict, so a column already at its MinWidth
        /// blocks the drag. For example, with a right width of 120, a MinWidth of 100 and a delta
        /// of +20, the result is 100, not above 100, and false is returned. A zero delta passes
        /// when the right column is above its minimum.
        /// </summary>
        private bool CanApplyDelta(ColumnDefinition leftColumn, ColumnDefinition rightColumn, double delta)
        {
            var deltaIsNegative = (delta < 0);
            var nextColumnWidth = rightColumn.ActualWidth - delta;
            if ((deltaIsNegative && (((leftColumn.ActualWidth + delta) > leftColumn.MinWidth)))
            || (!deltaIsNegative && (nextColumnWidth > rightColumn.MinWidth)))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
    }
}
