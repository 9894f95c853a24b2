using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using TreeView = Melnotro.Controls.Wpf.TreeView;

namespace CSharpPlugin.Panels.Helpers
{
    /// <summary>
    /// Ctrl toggles, Shift extends from the one selected item, a plain click selects only the
    /// clicked item; a right click on a selected item keeps the selection for the context menu.
    /// </summary>
    public static class MultiSelectTreeViewBehaviour
    {
        public static void Apply(TreeView treeView)
        {
            var selectedItems = new List<IMultiselectTreeViewItem>();
            treeView.PreviewMouseLeftButtonDown += (sender, e) => OnSelectItem(e, selectedItems, true);
            treeView.PreviewMouseRightButtonDown += (sender, e) => OnSelectItem(e, selectedItems, false);
        }

        private static void OnSelectItem(RoutedEventArgs e, List<IMultiselectTreeViewItem> selectedItems, bool leftButton)
        {
            var source = e.OriginalSource as DependencyObject;
            while (source != null && !(source is TreeViewItem) && (source as FrameworkElement)?.Name != "Expander")
                source = source is FrameworkContentElement content ? content.Parent : VisualTreeHelper.GetParent(source);
            if (!((source as TreeViewItem)?.DataContext is IMultiselectTreeViewItem clicked) || clicked.IsSelected && !leftButton)
                return;

            if (selectedItems.Count == 1 && Keyboard.Modifiers.HasFlag(ModifierKeys.Shift) && clicked.CanSelectRange(clicked, selectedItems[0]))
            {
                foreach (var item in clicked.GetSelectRange(clicked, selectedItems[0]).OfType<IMultiselectTreeViewItem>().ToList())
                {
                    item.IsSelected = true;
                    if (!selectedItems.Contains(item))
                        selectedItems.Add(item);
                }
            }
            else if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
            {
                clicked.IsSelected = !clicked.IsSelected;
            }
            else
            {
                selectedItems.ForEach(item => item.IsSelected = false);
                selectedItems.Clear();
                clicked.IsSelected = true;
            }

            if (clicked.IsSelected && !selectedItems.Contains(clicked))
                selectedItems.Add(clicked);
            else if (!clicked.IsSelected)
                selectedItems.Remove(clicked);
        }
    }
}
