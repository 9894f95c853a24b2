/*
 * Tree multi-selection kept in an attached IsItemSelected flag on each TreeViewItem rather than in
 * WPF's own IsSelected. Preview mouse clicks on the tree decide the new selection: a plain click
 * selects one item, Ctrl toggles the clicked item, and Shift with exactly one selected item marks
 * a sibling range. Every change to IsItemSelected refreshes the ancestors' IsChildSelected flags
 * and rebuilds the tree's SelectedItems list of headers. During a click, the
 * IsSelectedItemsUpdating flag on the tree holds back those refreshes until the bulk changes are
 * done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.Search.Common.View.Abstractions;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Core.Native;
using TreeView = Melnotro.Controls.Wpf.TreeView;
using ToggleButton = System.Windows.Controls.Primitives.ToggleButton;
using TreeViewExtensions = Melnotro.Controls.Wpf.Extensions.TreeViewExtensions;

namespace Melnotro.Edp.Search.Common.View.Behaviors
{
    public class TreeViewSelectionBehaviour : Behavior<TreeView>
    {
        /// <summary>
        /// Per-item selection flag. Every change runs OnIsSelectedChanged, which refreshes the
        /// ancestor flags and SelectedItems unless the tree's guard is raised.
        /// </summary>
        public static readonly DependencyProperty IsItemSelectedProperty = 
            DependencyProperty.RegisterAttached("IsItemSelected", typeof(bool), typeof(TreeViewSelectionBehaviour),
                new FrameworkPropertyMetadata(OnIsSelectedChanged));
        /// <summary>
        /// Written only by UpdateParent. It is true when CountSelectedChildren finds at least one
        /// selected TreeViewItem among the item's visual children.
        /// </summary>
        public static readonly DependencyProperty IsChildSelectedProperty = 
            DependencyProperty.RegisterAttached("IsChildSelected", typeof(bool), typeof(TreeViewSelectionBehaviour),
                new FrameworkPropertyMetadata(false));
        /// <summary>
        /// Holds the Header of each selected container. UpdateSelectedItems replaces it with a new
        /// list instead of changing the old one in place.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty = 
            DependencyProperty.RegisterAttached("SelectedItems", typeof(List<object>), typeof(TreeViewSelectionBehaviour),
                new FrameworkPropertyMetadata((PropertyChangedCallback)null));
        /// <summary>
        /// Raised by OnSelectItem around a click's bulk changes. While it is true, UpdateState
        /// skips parent refreshes and UpdateSelectedItems returns at once.
        /// </summary>
        public static readonly DependencyProperty IsSelectedItemsUpdatingProperty = 
            DependencyProperty.RegisterAttached("IsSelectedItemsUpdating", typeof(bool), typeof(TreeViewSelectionBehaviour),
                new FrameworkPropertyMetadata(false));
        /// <summary>
        /// Turns on the Shift and Ctrl branches in OnSelectItem. When it is false, every click
        /// leaves only the clicked item selected.
        /// </summary>
        public static readonly DependencyProperty IsMultiSelectProperty = 
            DependencyProperty.Register("IsMultiSelect", typeof(bool), typeof(TreeViewSelectionBehaviour),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Snapshot of the selected containers. InitializeSelectedTreeViewItems rebuilds it from
        /// the visual tree at the start of every click.
        /// </summary>
        private List<TreeViewItem> selectedTreeViewItems;

        public bool IsMultiSelect
        {
            get { return (bool)GetValue(IsMultiSelectProperty); }
            set { SetValue(IsMultiSelectProperty, value); }
        }

        public static bool GetIsItemSelected(TreeViewItem target)
        {
            return (bool)target.GetValue(IsItemSelectedProperty);
        }

        public static void SetIsItemSelected(TreeViewItem target, bool value)
        {
            target.SetValue(IsItemSelectedProperty, value);
        }

        public static bool GetIsChildSelected(TreeViewItem target)
        {
            return (bool)target.GetValue(IsChildSelectedProperty);
        }

        public static void SetIsChildSelected(TreeViewItem target, bool value)
        {
            target.SetValue(IsChildSelectedProperty, value);
        }

        public static List<object> GetSelectedItems(TreeView target)
        {
            return (List<object>)target.GetValue(SelectedItemsProperty);
        }

        public static void SetSelectedItems(TreeView target, List<object> value)
        {
            target.SetValue(SelectedItemsProperty, value);
        }

        public static bool GetIsSelectedItemsUpdating(TreeView target)
        {
            return (bool)target.GetValue(IsSelectedItemsUpdatingProperty);
        }

        public static void SetIsSelectedItemsUpdating(TreeView target, bool value)
        {
            target.SetValue(IsSelectedItemsUpdatingProperty, value);
        }

        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UpdateState(d);
        }

        /// <summary>
        /// Finds the owning tree by walking up the visual parents. When there is none, the parent
        /// refresh is skipped and UpdateSelectedItems returns because the tree is null.
        /// </summary>
        private static void UpdateState(DependencyObject d)
        {
            TreeView treeView = DependencyObjectHelper.FindVisualParent<TreeView>(d);
            if (treeView != null && !GetIsSelectedItemsUpdating(treeView))
            {
                UpdateParent(d, treeView);
            }

            // This runs even when the parent refresh was skipped. Its own guard check makes it do
            // nothing while a click is in progress.
            UpdateSelectedItems(treeView);
        }

        /// <summary>
        /// Walks up through each ancestor TreeViewItem, recounting its selected children and
        /// setting IsChildSelected. It stops when no TreeViewItem is found above.
        /// </summary>
        private static void UpdateParent(DependencyObject dependencyObject, TreeView treeView)
        {
            TreeViewItem treeViewItem = DependencyObjectHelper.FindVisualParent<TreeViewItem>(dependencyObject);
            if (treeViewItem == null)
            {
                return;
            }

            int childCount;
            int selectedChildCount = CountSelectedChildren(treeViewItem, out childCount);
            SetIsChildSelected(treeViewItem, selectedChildCount > 0);

            UpdateParent(treeViewItem, treeView);
        }

        private static void UpdateSelectedItems(TreeView treeView)
        {
            if (treeView == null || GetIsSelectedItemsUpdating(treeView))
            {
                return;
            }

            // Only TreeViewItems present in the visual tree are scanned, so items without
            // generated containers never appear in the list.
            var items = DependencyObjectHelper.FindVisualChildren<TreeViewItem>(treeView)
                              .Where(GetIsItemSelected)
                              .Select(c => c.Header)
                              .ToList();
            SetSelectedItems(treeView, items);
        }

        private static int CountSelectedChildren(TreeViewItem parent, out int childCount)
        {
            int selectedChildCount = 0;
            childCount = 0;
            foreach (var treeViewItem in parent.VisualChildren(false).OfType<TreeViewItem>())
            {
                childCount++;
                if (GetIsItemSelected(treeViewItem))
                {
                    selectedChildCount++;
                }
            }

            return selectedChildCount;
        }

        /// <summary>
        /// Preview events tunnel from the tree down to its items, so the behaviour sees each click
        /// before the items handle it.
        /// </summary>
        protected override void OnAttached()
        {
            UIElement parentTreeView = AssociatedObject;
            parentTreeView.PreviewMouseLeftButtonDown += PreviewMouseLeftButtonDown;
            parentTreeView.PreviewMouseRightButtonDown += PreviewMouseRightButtonDown;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            UIElement parentTreeView = AssociatedObject;
            parentTreeView.PreviewMouseLeftButtonDown -= PreviewMouseLeftButtonDown;
            parentTreeView.PreviewMouseRightButtonDown -= PreviewMouseRightButtonDown;
        }

        private void PreviewMouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            OnSelectItem(e);
        }

        /// <summary>
        /// Passing false means that right-clicking an item that is already selected leaves the
        /// whole selection unchanged. Right-clicking an unselected item behaves like a left click.
        /// </summary>
        private void PreviewMouseRightButtonDown(object sender, RoutedEventArgs e)
        {
            // Do not deselect items on when multiselect is used
            OnSelectItem(e, false);
        }

        private void InitializeSelectedTreeViewItems()
        {
            selectedTreeViewItems = DependencyObjectHelper.FindVisualChildren<TreeViewItem>(AssociatedObject)
                .Where(GetIsItemSelected)
                .ToList();
        }

        /// <summary>
        /// True when the source sits inside a ToggleButton named "Expander", so clicks on the
        /// expand arrow select nothing.
        /// </summary>
        private bool IsSourceExpander(DependencyObject source)
        {
            var toggleButton = source != null ? DependencyObjectHelper.FindVisualParent<ToggleButton>(source) : null;
            return toggleButton?.Name == "Expander";
        }

        /// <summary>
        /// Returns null for sources that are not a DependencyObject and for expander clicks.
        /// Otherwise it returns the nearest TreeViewItem above the source.
        /// </summary>
        private TreeViewItem GetSourceTreeViewItem(object originalSource)
        {
            var originalSourceAsDependencyObject = originalSource as DependencyObject;
            if (originalSourceAsDependencyObject == null || IsSourceExpander(originalSourceAsDependencyObject))
            {
                return null;
            }

            return DependencyObjectHelper.FindVisualParent<TreeViewItem>(originalSourceAsDependencyObject);
        }

        public void OnSelectItem(RoutedEventArgs e, bool removeSelectionOnMultiselect = true)
        {
            // The snapshot is taken before any change, so the branches below see the selection as
            // it stood before this click.
            InitializeSelectedTreeViewItems();
            var clickedItem = GetSourceTreeViewItem(e.OriginalSource);
            if (clickedItem == null)
            {
                return;
            }

            // A right-click on a selected item ends here, before the guard is raised.
            if (GetIsItemSelected(clickedItem) && !removeSelectionOnMultiselect)
            {
                return;
            }

            SetIsSelectedItemsUpdating(AssociatedObject, true);

            var isClickedItemSelected = GetIsItemSelected(clickedItem);

            // A Shift range needs exactly one selected item as its anchor. With none or several
            // selected, Shift falls through to the Ctrl branch or the plain-click branch.
            if (IsMultiSelect && selectedTreeViewItems.Count == 1 && (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift)))
            {
                SelectItemRange(selectedTreeViewItems, selectedTreeViewItems.Single(), clickedItem);
            }
            else if (IsMultiSelect && (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)))
            {
                // Ctrl toggles only the clicked item and leaves the others in the snapshot
                // selected.
                isClickedItemSelected = !isClickedItemSelected;
            }
            else
            {
                // A plain click sets each previously selected item to whether it is the clicked
                // one. UpdateParent is called directly here because the raised guard makes the
                // change callback skip it. The snapshot is then cleared, and the clicked item is
                // added back below.
                selectedTreeViewItems.ForEach(item =>
                {
                    SetIsItemSelected(item, item == clickedItem);
                    UpdateParent(item, AssociatedObject);
                });
                selectedTreeViewItems.Clear();
                isClickedItemSelected = true;
            }

            var isClickedItemSelectedBefore = selectedTreeViewItems.Contains(clickedItem);
            if (isClickedItemSelected && !isClickedItemSelectedBefore)
            {
                selectedTreeViewItems.Add(clickedItem);
            }
            else if (!isClickedItemSelected && isClickedItemSelectedBefore)
            {
                selectedTreeViewItems.Remove(clickedItem);
            }

            // Clears the ISelectable.IsSelected flag of each entry in the tree's Items. Each entry
            // must implement ISelectable, or the cast throws InvalidCastException.
            foreach (var item in AssociatedObject.Items)
                ((ISelectable)item).IsSelected = false;

            // The flag is lowered before the clicked item is set, so that change's callback runs
            // one full parent refresh and SelectedItems rebuild. When the clicked item already has
            // the value, no callback runs and the refresh is made here.
            SetIsSelectedItemsUpdating(AssociatedObject, false);
            if (GetIsItemSelected(clickedItem) == isClickedItemSelected)
                UpdateState(clickedItem);
            SetIsItemSelected(clickedItem, isClickedItemSelected);
        }

        /// <summary>
        /// Selects the two endpoints and every sibling between them, adding each one to the list at
        /// most once. Because the guard is raised, each change's callback skips its refreshes.
        /// </summary>
        private void SelectItemRange(IList<TreeViewItem> selectedItems, TreeViewItem first, TreeViewItem second)
        {
            var firstParent = VisualTreeHelper.GetParent(first);
            var secondParent = VisualTreeHelper.GetParent(second);

            // Only items under the same visual parent form a range; otherwise nothing changes. For
            // example, with siblings A to E, first B and second D: A is skipped, B is selected and
            // starts the run, C is selected, D is selected and ends the run, and E is skipped.
            if (firstParent != null && firstParent.Equals(secondParent))
            {
                var newState = false;
                foreach (var child in firstParent.VisualChildren(false).OfType<TreeViewItem>())
                {
                    var isEndpoint = child.Equals(first) || child.Equals(second);
                    if (newState || isEndpoint)
                    {
                        SetIsItemSelected(child, true);

                        if (!selectedItems.Contains(child))
                        {
                            selectedItems.Add(child);
                        }

                        if (isEndpoint)
                        {
                            newState = !newState;
                        }
                    }
                }
            }
        }
    }
}
