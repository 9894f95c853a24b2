/*
 * A tree view item that keeps its own selection flag and leaves selection decisions to its owning
 * TreeViewMultiSelect. Every child container is created as the same type with the same owner, so
 * the whole subtree reports to one tree. Clicks go to the owner unless they land on the expander,
 * and header changes are reported to it. Selection changes come back only through SetIsSelected,
 * which asks the owner first and then triggers the change callback.
 */
using System.Windows;
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Melnotro.Controls.Wpf;
using System.Linq;

namespace Melnotro.Edp.Search.Common.View
{
    public class TreeViewItemMultiSelectable : TreeViewItem
    {
        private TreeViewMultiSelect parentTree;

        public static readonly DependencyProperty IsSelectedExtendedProperty =
            DependencyProperty.RegisterAttached("IsSelectedExtended", typeof(bool), typeof(TreeViewItemMultiSelectable), new FrameworkPropertyMetadata(false, IsSelectedChanged)
            {
                BindsTwoWayByDefault = false,
            });

        /// <summary>
        /// Runs whenever IsSelectedExtended actually changes and tells the owner the new state.
        /// </summary>
        private static void IsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var targetTreeItem = d as TreeViewItemMultiSelectable;
            if (targetTreeItem != null)
                targetTreeItem.parentTree.ItemSelectedChanged(targetTreeItem, (bool)e.NewValue);
        }

        static TreeViewItemMultiSelectable()
        {
            // Points the default style key at this type, so a theme style defined for it is
            // applied instead of the plain TreeViewItem style.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeViewItemMultiSelectable),
                   new FrameworkPropertyMetadata(typeof(TreeViewItemMultiSelectable)));
        }

        public TreeViewItemMultiSelectable(TreeViewMultiSelect parentTree)
        {
            this.parentTree = parentTree;
            this.MouseLeftButtonUp += ItemMouseLeftButtonUp;
            this.MouseRightButtonUp += ItemMouseRightButtonUp;
        }

        protected override void OnHeaderChanged(object oldHeader, object newHeader)
        {
            base.OnHeaderChanged(oldHeader, newHeader);
            // The WPF disconnected-item placeholder, seen when a container is detached from its
            // data, is reported as a null header.
            this.parentTree.ItemHeaderChanged(this, newHeader != null && newHeader.ToString() != "{DisconnectedItem}" ? newHeader : null);
        }

        public bool IsSelectedExtended
        {
            get { return (bool)GetValue(IsSelectedExtendedProperty); }
            private set { SetValue(IsSelectedExtendedProperty, value); }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new TreeViewItemMultiSelectable(parentTree);
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is TreeViewItemMultiSelectable;
        }

        private void ItemMouseLeftButtonUp(
            object sender, MouseButtonEventArgs e)
        {
            // The event is handled first so the release does not bubble to ancestor items, which
            // would also report a click.
            e.Handled = true;

            Point hitPoint = e.GetPosition(sender as UIElement);
            // The callback keeps the last visual reported. If that visual contains any Path, the
            // click is treated as a hit on the expander toggle and ignored.
            VisualTreeHelper.HitTest(this, null,
                new HitTestResultCallback(this.MyHitTestResult),
                new PointHitTestParameters(hitPoint));
            // Check we didn't hit the expander toggle button
            if (this.hitTestResult != null &&
                this.hitTestResult.VisualHit.FindVisualChildren<Path>().Any())
                return;

            parentTree.OnItemClick(this);
        }

        private void ItemMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // With several items selected, a right click keeps the selection and shows no menu.
            // Otherwise it selects this item like a left click and opens the TreeViewItemMenu
            // resource.
            if (this.parentTree.SelectedItems.Count <= 1)
            {
                ItemMouseLeftButtonUp(sender, e);
                var contextMenu = (Melnotro.Controls.Wpf.ContextMenu)this.FindResource("TreeViewItemMenu");
                if (contextMenu != null)
                {
                    contextMenu.IsOpen = true;
                }
            }
        }

        private HitTestResultBehavior MyHitTestResult(HitTestResult result)
        {
            this.hitTestResult = result;
            return HitTestResultBehavior.Continue;
        }

        internal void SetIsSelected(bool value)
        {
            if (this.IsSelectedExtended != value && this.parentTree.CanSelectItem(this))
                this.IsSelectedExtended = value;
        }

        private HitTestResult hitTestResult = null;
    }
}
