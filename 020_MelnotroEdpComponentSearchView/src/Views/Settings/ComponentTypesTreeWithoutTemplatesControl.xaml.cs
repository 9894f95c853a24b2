/*
 * Code-behind for a two-column component-type tree with name and folder columns. It focuses itself
 * once loaded and focuses a tree item on right-click. On each context-menu open, it enables
 * submenu parents from their children's command state. A single resizer moves width between the
 * name and folder columns, guarded by CanApplyDelta.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Melnotro.Edp.ComponentSearch.View.Views.Settings
{
    /// <summary>
    /// Interaction logic for ComponentTypesTreeWithoutTemplatesControl.xaml
    /// </summary>
    public partial class ComponentTypesTreeWithoutTemplatesControl : UserControl
    {
        #region Dependency Properties

        /// <summary>
        /// Both width properties default to 190 device-independent units.
        /// </summary>
        public static readonly DependencyProperty TemplateColumnWidthProperty =
            DependencyProperty.Register("TemplateColumnWidth", typeof(double), typeof(ComponentTypesTreeWithoutTemplatesControl), new FrameworkPropertyMetadata(190d));

        public static readonly DependencyProperty FolderColumnWidthProperty =
            DependencyProperty.Register("FolderColumnWidth", typeof(double), typeof(ComponentTypesTreeWithoutTemplatesControl), new FrameworkPropertyMetadata(190d));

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

        public ComponentTypesTreeWithoutTemplatesControl()
        {
            InitializeComponent();

            // Without this, the Keyboard.Focus call in the Loaded handler could not give the
            // control focus.
            Focusable = true;

            Loaded += (s, e) => Keyboard.Focus(this);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Focusing a TreeViewItem selects it, so a right-click selects the item under the pointer.
        /// Marking the event handled stops further mouse-down processing.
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
        /// Enables each submenu parent only when a visible child command can execute; every parent
        /// in this menu is updated.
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
                    // The parent starts disabled, so it stays disabled when no child qualifies.
                    // Non-MenuItem children such as separators are ignored.
                    menuItem.IsEnabled = false;
                    foreach (var subMenuItem in menuItem.Items)
                    {
                        if (subMenuItem is MenuItem subMenu && subMenu.Command.CanExecute(null) && subMenu.Visibility == Visibility.Visible)
                        {
                            menuItem.IsEnabled = true;
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The name column grows by the delta and the folder column shrinks by the same amount. For
        /// example, name 300 and folder 190 with a delta of +50 become 350 and 140, provided 140 is
        /// above the folder MinWidth.
        /// </summary>
        private void FolderColumnResizerOnDragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            if (Mouse.LeftButton == MouseButtonState.Pressed && CanApplyDelta(NameColumn, FolderColumn, e.HorizontalChange))
            {
                NameColumn.Width = new GridLength(NameColumn.ActualWidth + e.HorizontalChange);
                FolderColumn.Width = new GridLength(FolderColumn.ActualWidth - e.HorizontalChange);
            }
        }
        /// <summary>
        /// A negative delta checks that the left column stays above its MinWidth after shrinking. A
        /// positive or zero delta checks the right column the same way. The growing column is not
        /// limited here.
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
