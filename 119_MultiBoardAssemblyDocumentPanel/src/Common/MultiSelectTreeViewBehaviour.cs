/*
 * Adds Ctrl and Shift multiple selection to a tree view whose items' data contexts implement
 * IMultiselectTreeViewItem. Apply hooks the preview mouse-down events and shares one list of
 * selected items between them. OnSelectItem climbs from the clicked element to its TreeViewItem,
 * then toggles, replaces or extends the selection on the data items, keeping that list in step
 * with their IsSelected flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Melnotro.Controls.Wpf;
using TreeView = Melnotro.Controls.Wpf.TreeView;

namespace MultiBoardAssembly.DocumentPanel.Common
{
    /// <summary>
    /// Data items hold the selection flag and decide the items lying between two items for a Shift
    /// range.
    /// </summary>
    public interface IMultiselectTreeViewItem
    {
        bool IsSelected { get; set; }
        bool CanSelectRange(IMultiselectTreeViewItem from, IMultiselectTreeViewItem to);

        IEnumerable<object> GetSelectRange(IMultiselectTreeViewItem from, IMultiselectTreeViewItem to);
    }

    public class MultiSelectTreeViewBehaviour
    {
        /// <summary>
        /// Climbs through logical parents for content elements and visual parents otherwise,
        /// stopping at a TreeViewItem, at an element exclude matches, or at the root; anything
        /// other than a TreeViewItem gives null.
        /// </summary>
        private static TreeViewItem TryGetTreeViewItemContainer(DependencyObject originalSource, Func<DependencyObject, bool> exclude)
        {
            var currentAncestor = originalSource;
            while (currentAncestor != null && !(currentAncestor is TreeViewItem) && (
                       exclude != null && !exclude(currentAncestor)))
            {
                if (currentAncestor is FrameworkContentElement)
                {
                    currentAncestor = ((FrameworkContentElement) currentAncestor).Parent;
                }
                else
                {
                    currentAncestor = VisualTreeHelper.GetParent(currentAncestor);
                }
            }

            return currentAncestor as TreeViewItem;
        }

        public static void Apply(TreeView treeView)
        {
            if (TreeView.IsSelectionChangeActiveProperty == null)
            {
                return;
            }
            
            // Built once from the root items only, then shared by both handlers and updated by
            // OnSelectItem.
            var selectedItems = treeView.Items.OfType<IMultiselectTreeViewItem>().Where(c => c.IsSelected).ToList();
            treeView.PreviewMouseLeftButtonDown += (sender, e) => OnSelectItem(e, selectedItems);
            // Right-click passes false, so right-clicking an already selected item keeps the whole
            // selection.
            treeView.PreviewMouseRightButtonDown += (sender, e) => OnSelectItem(e, selectedItems, false);
        }

        public static void OnSelectItem(RoutedEventArgs e, List<IMultiselectTreeViewItem> selectedItems, bool removeSelectionOnMultiselect = true)
        {
            // Clicks inside an element named "Expander" stop the climb there, give no container
            // and leave the selection unchanged.
            var container = TryGetTreeViewItemContainer(e.OriginalSource as DependencyObject, obj => (obj as FrameworkElement)?.Name == "Expander");

            if (!(container?.DataContext is IMultiselectTreeViewItem clickedItemData))
            {
                return;
            }

            if (clickedItemData.IsSelected && !removeSelectionOnMultiselect)
            {
                return;
            }

            var selectSingleItem = true;
            // Shift extends only when exactly one item is tracked and CanSelectRange accepts the
            // pair; afterwards the list holds several items, so a further Shift-click selects a
            // single item.
            if (selectedItems.Count == 1 && (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift)) &&
                clickedItemData.CanSelectRange(clickedItemData, selectedItems.Single()))
            {
                foreach (
                    var item in
                        clickedItemData.GetSelectRange(clickedItemData, selectedItems.Single())
                            .ToArray()
                            .OfType<IMultiselectTreeViewItem>())
                {
                    item.IsSelected = true;
                    if (!selectedItems.Contains(item))
                    {
                        selectedItems.Add(item);
                    }
                }
                selectSingleItem = false;
            }

            if (selectSingleItem)
            {
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    clickedItemData.IsSelected = !clickedItemData.IsSelected;
                }
                else
                {
                    // Plain click: every tracked item except the clicked one is deselected before
                    // the list is cleared.
                    selectedItems.ForEach(item => item.IsSelected = item == clickedItemData);
                    selectedItems.Clear();
                    clickedItemData.IsSelected = true;
                }
            }

            // Brings the list in line with the clicked item's final state; a Ctrl-click that
            // deselects it also removes it.
            if (clickedItemData.IsSelected && !selectedItems.Contains(clickedItemData))
            {
                selectedItems.Add(clickedItemData);
            }
            else if (!clickedItemData.IsSelected && selectedItems.Contains(clickedItemData))
            {
                selectedItems.Remove(clickedItemData);
            }
        }
    }
}
