using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Melnotro.Edp.Search.Common.View
{
    /// <summary>
    /// Tree with several selected items: a click selects one item, a click with Ctrl adds or
    /// removes one. In OnSameLevelOnly mode the selected items must share one parent.
    /// </summary>
    public class TreeViewMultiSelect : TreeView
    {
        public static readonly DependencyProperty SelectionModeProperty =
            DependencyProperty.Register("SelectionMode", typeof(TreeViewMultiSelectMode), typeof(TreeViewMultiSelect), new PropertyMetadata(TreeViewMultiSelectMode.All));

        private readonly List<TreeViewItemMultiSelectable> selectedItems = new List<TreeViewItemMultiSelectable>();

        public TreeViewMultiSelectMode SelectionMode
        {
            get { return (TreeViewMultiSelectMode)GetValue(SelectionModeProperty); }
            set { SetValue(SelectionModeProperty, value); }
        }

        public IReadOnlyList<TreeViewItemMultiSelectable> SelectedItems => selectedItems;

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new TreeViewItemMultiSelectable(this);
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is TreeViewItemMultiSelectable;
        }

        internal void OnItemClick(TreeViewItemMultiSelectable item)
        {
            if ((Keyboard.Modifiers & ModifierKeys.Control) != 0)
            {
                item.SetIsSelected(!item.IsSelectedExtended);
                return;
            }

            foreach (var selected in selectedItems.Where(selected => selected != item).ToList())
            {
                selected.SetIsSelected(false);
            }
            item.SetIsSelected(true);
        }

        internal void ItemSelectedChanged(TreeViewItemMultiSelectable item, bool isSelected)
        {
            selectedItems.Remove(item);
            if (isSelected)
            {
                selectedItems.Add(item);
            }
        }

        /// <summary>
        /// A container that lost its item (null header) leaves the selection.
        /// </summary>
        internal void ItemHeaderChanged(TreeViewItemMultiSelectable item, object header)
        {
            if (header == null)
            {
                selectedItems.Remove(item);
            }
        }

        internal bool CanSelectItem(TreeViewItemMultiSelectable item)
        {
            if (SelectionMode == TreeViewMultiSelectMode.All || selectedItems.Count == 0)
            {
                return true;
            }

            var parent = ParentItem(item);
            return selectedItems.All(selected => selected == item || ParentItem(selected) == parent);
        }

        private static DependencyObject ParentItem(DependencyObject item)
        {
            var parent = VisualTreeHelper.GetParent(item);
            while (parent != null && !(parent is TreeViewItem) && !(parent is TreeView))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }
            return parent;
        }
    }
}
