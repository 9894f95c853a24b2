/*
 * A combo box whose drop-down holds a tree view and a recently used list, both taken from the
 * popup's template. Selection made in the tree is copied into the SelectedItem property, and
 * setting SelectedItem selects the matching tree node. When the popup opens, the tree's current
 * selection is remembered and the parts are looked up and wired. Clicks on a node or recent entry
 * record the choice and close the drop-down, which commits it; closing without a click restores
 * the remembered selection. Key releases in the tree commit the selection through a delayed
 * runner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.Extensions;
using Melnotro.Edp.Search.Common.View.Utils;

namespace Melnotro.Edp.Search.Common.View.Controls
{
    public class HierarchicalComboBox : Melnotro.Controls.Wpf.ComboBox
    {
        /// <summary>
        /// Binds two-way by default, so a choice committed from the tree flows back to a bound
        /// source. Values set by a binding go through SetValue directly and do not run the CLR
        /// setter, which is where the tree is synced.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(HierarchicalComboBox),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty RecentlyUsedItemsSourceProperty =
            DependencyProperty.Register("RecentlyUsedItemsSource", typeof(object), typeof(HierarchicalComboBox),
                new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty RecentlyUsedItemTemplateProperty =
            DependencyProperty.Register("RecentlyUsedItemTemplate", typeof(DataTemplate), typeof(HierarchicalComboBox),
                new FrameworkPropertyMetadata(null));

        static HierarchicalComboBox()
        {
            // Points the default style at a theme style keyed by this type; that template must
            // supply the Popup and ContentSite parts used below.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(HierarchicalComboBox),
                new FrameworkPropertyMetadata(typeof(HierarchicalComboBox)));
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set
            {
                SetValue(SelectedItemProperty, value);
                // Does nothing to the tree until the popup has opened once, because the tree is
                // only found then.
                SetSelectedItemInTreeView(value);
            }
        }

        public object RecentlyUsedItemsSource
        {
            get { return GetValue(RecentlyUsedItemsSourceProperty); }
            set { SetValue(RecentlyUsedItemsSourceProperty, value); }
        }

        public DataTemplate RecentlyUsedItemTemplate
        {
            get { return (DataTemplate) GetValue(RecentlyUsedItemTemplateProperty); }
            set { SetValue(RecentlyUsedItemTemplateProperty, value); }
        }

        /// <summary>
        /// A non-null mouseSelectedItem means the drop-down closed because of a click on a node or
        /// recent entry, so the tree's selection is committed. Otherwise, for example when it was
        /// dismissed without a click, the tree goes back to the selection captured on open.
        /// </summary>
        protected override void OnDropDownClosed(EventArgs e)
        {
            base.OnDropDownClosed(e);
            if (mouseSelectedItem != null)
            {
                UpdateSelectedItemFromTree();
            }
            else
            {
                SetSelectedItemInTreeView(originallySelectedItem);
                // SetSelectedItemInTreeView ignores null, and the property is only rewritten when
                // there was an earlier selection to return to.
                if (originallySelectedItem != null)
                {
                    SetValue(SelectedItemProperty, originallySelectedItem);
                }
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            Popup = GetTemplateChild("Popup") as Popup;
            // Runs after the base template is applied, because it needs the ContentSite part from
            // that template.
            TweakTemplateBindings();
        }

        /// <summary>
        /// Selects the node at once, then copies the tree's selection into SelectedItem through the
        /// same 500 ms DeferredTaskRunner that key releases use.
        /// </summary>
        public void SetSelectedItemDeffered(object item)
        {
            SetSelectedItemInTreeView(item);
            UpdateSelectedItemFromTreeDeffered();
        }

        private void TweakTemplateBindings()
        {
            // The template must contain a ContentPresenter named ContentSite; if it does not, the
            // SetBinding call below fails on null. The presenter is rebound to show this control's
            // own SelectedItem with ItemTemplate.
            var contentPresenter = GetTemplateChild("ContentSite") as ContentPresenter;
            var selectedItemBinding = new Binding("SelectedItem")
                                      {RelativeSource = new RelativeSource(RelativeSourceMode.TemplatedParent)};
            contentPresenter.SetBinding(ContentPresenter.ContentProperty, selectedItemBinding);
            var itemTemplate = new Binding("ItemTemplate")
                               {RelativeSource = new RelativeSource(RelativeSourceMode.TemplatedParent)};
            contentPresenter.SetBinding(ContentPresenter.ContentTemplateProperty, itemTemplate);
        }

        #region Popup

        private Popup Popup
        {
            get { return popup; }
            set
            {
                // Unhooks the old popup before hooking the new one, so a reapplied template does
                // not leave two Opened handlers.
                if (popup != null)
                {
                    popup.Opened -= OnPopupOpened;
                }
                popup = value;
                if (popup != null)
                {
                    popup.Opened += OnPopupOpened;
                }
            }
        }

        private void OnPopupOpened(object sender, EventArgs e)
        {
            // Clearing the click choice on every open means a close without a new click restores
            // rather than commits.
            mouseSelectedItem = null;
            // On the first open the tree has not been found yet, so this is null and cancelling
            // that first drop-down restores nothing.
            originallySelectedItem = treeView?.SelectedItem;
            // The lookup repeats on each open until the tree is found. Both parts come from the
            // template of the first ContentControl in the popup's visual subtree.
            if (PopupTreeView == null)
            {
                var popupContentControl = popup.Child.FindVisualChildren<ContentControl>().FirstOrDefault();
                if (popupContentControl != null)
                {
                    PopupTreeView = popupContentControl.Template.FindName("PART_TreeView", popupContentControl) as Melnotro.Controls.Wpf.TreeView;
                    PopupRecentItemsControl = popupContentControl.Template.FindName("PART_RecentList",
                        popupContentControl) as ItemsControl;
                }
            }
            // Focus is queued at Loaded priority so the popup content exists and is laid out
            // before the tree takes focus.
            base.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, (Action) FocusTreeView);
        }

        private void FocusTreeView()
        {
            PopupTreeView?.Focus();
        }

        private ItemsControl PopupRecentItemsControl
        {
            get { return popupRecentItemsControl; }
            set
            {
                if (popupRecentItemsControl != null)
                {
                    popupRecentItemsControl.MouseUp -= OnRecentItemsMouseUp;
                }
                popupRecentItemsControl = value;
                if (popupRecentItemsControl != null)
                {
                    popupRecentItemsControl.MouseUp += OnRecentItemsMouseUp;
                }
            }
        }

        private void OnRecentItemsMouseUp(object sender, MouseButtonEventArgs e)
        {
            // The clicked element's DataContext is taken as the data item. It is marked as a
            // manual pick so that closing commits it.
            var element = e.OriginalSource as FrameworkElement;
            if (element != null)
            {
                SetSelectedItemInTreeView(element.DataContext, isSelectedManually: true);
                IsDropDownOpen = false;
            }
        }

        private Melnotro.Controls.Wpf.TreeView PopupTreeView
        {
            get { return treeView; }
            set
            {
                if (treeView != null)
                {
                    treeView.MouseUp -= OnTreeViewItemMouseUp;
                    treeView.KeyUp -= PopupTreeViewKeyDown;
                }
                treeView = value;
                if (treeView != null)
                {
                    treeView.MouseUp += OnTreeViewItemMouseUp;
                    treeView.KeyUp += PopupTreeViewKeyDown;
                }
            }
        }

        /// <summary>
        /// Runs on every key release in the tree, including arrow navigation, so moving through
        /// nodes keeps rescheduling the commit.
        /// </summary>
        private void PopupTreeViewKeyDown(object sender, KeyEventArgs e)
        {
            UpdateSelectedItemFromTreeDeffered();
        }

        /// <summary>
        /// Tries three steps in order: a direct container lookup, then a depth-first expanding
        /// search, then an idle-time open and close of the drop-down.
        /// </summary>
        private void SetSelectedItemInTreeView(object selectedItem, bool isSelectedManually = false)
        {
            // The tree is null before the popup first opens, so early calls have no effect.
            if (selectedItem == null || treeView == null)
            {
                return;
            }

            var container = treeView.ContainerFromItem(selectedItem);
            if (container == null)
            {
                container = FindSelectedItemInTree(selectedItem);
                if (container != null)
                {
                    SetMouseSelectedItem(isSelectedManually, container);
                    return;
                }
                // This is the last resort when the search found no container. At SystemIdle the
                // drop-down is opened so the tree generates its containers, the lookup is retried
                // once, and closing again runs OnDropDownClosed.
                Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.SystemIdle, (Action) delegate
                {
                    // force loading of the items - we need to first open it, and then close it again
                    IsDropDownOpen = true;
                    container = treeView?.ContainerFromItem(selectedItem);
                    if (container != null)
                    {
                        SetMouseSelectedItem(isSelectedManually, container);
                    }
                    IsDropDownOpen = false;
                });
                return;
            }

            if (container != null)
            {
                SetMouseSelectedItem(isSelectedManually, container);
            }
        }

        /// <summary>
        /// Expands branches depth-first until the item is found. Branches that were opened only for
        /// the search are collapsed again, except the parent of the found item and its ancestors.
        /// </summary>
        private TreeViewItem FindSelectedItemInTree(object selectedItem)
        {
            // itemFound stops the loops at every recursion level once it is set. foundItem stays
            // null if the item is in no generated branch.
            var itemFound = false;
            DependencyObject foundItem = null;
            var autoExpandedItems = new List<TreeViewItem>();
            ExpandUntilFound(treeView, selectedItem, autoExpandedItems, ref foundItem, ref itemFound);
            return foundItem as TreeViewItem;
        }

        private void SetMouseSelectedItem(bool isSelectedManually, TreeViewItem container)
        {
            // Marks the node so the tree reports it as its selected item, which
            // UpdateSelectedItemFromTree later copies.
            container.IsSelected = true;
            if (isSelectedManually)
            {
                // Only manual picks are recorded, because a recorded pick is what makes the next
                // close commit instead of restore.
                mouseSelectedItem = container;
            }
        }

        /// <summary>
        /// Each level gets two passes: first its own items are compared with the target by
        /// reference, then each child container is searched recursively. For example, with the
        /// target under root R2, the collapsed R1 is expanded and searched without success, then R2
        /// is expanded and the target is found there. R1 is collapsed again, while R2 stays open as
        /// the current branch.
        /// </summary>
        private void ExpandUntilFound(ItemsControl items, object itemToFind, List<TreeViewItem> autoExpandedItems, ref DependencyObject foundItem,
            ref bool itemFound)
        {
            foreach (var item in items.Items)
            {
                if (itemFound)
                {
                    break;
                }

                if (item == itemToFind)
                {
                    itemFound = true;
                    var currentTreeViewItem = items as TreeViewItem;
                    foreach (var autoExpandedItem in autoExpandedItems)
                    {
                        // Collapses only branches this search opened, keeping the branch holding
                        // the item and its ancestors open.
                        if (autoExpandedItem != currentTreeViewItem &&
                            (currentTreeViewItem == null || !autoExpandedItem.IsAncestorOf(currentTreeViewItem)))
                        {
                            autoExpandedItem.IsExpanded = false;
                        }
                    }
                    // Applies the collapses before scrolling, so BringIntoView works on the final
                    // layout.
                    treeView.UpdateLayout();
                    currentTreeViewItem?.BringIntoView();
                    foundItem = items.ItemContainerGenerator.ContainerFromItem(item);
                    break;
                }
            }

            foreach (var item in items.Items)
            {
                if (itemFound)
                {
                    break;
                }

                // Items without a generated container yield null here and are skipped.
                var childItemsControl = items.ItemContainerGenerator.ContainerFromItem(item) as ItemsControl;
                var treeViewItem = childItemsControl as TreeViewItem;
                if (treeViewItem != null)
                {
                    // Branches the user had already expanded are not recorded, so the search never
                    // collapses them. UpdateLayout makes the newly expanded branch generate its
                    // child containers before it is descended.
                    if (!treeViewItem.IsExpanded)
                    {
                        treeViewItem.IsExpanded = true;
                        treeView.UpdateLayout();
                        autoExpandedItems.Add(treeViewItem);
                    }
                    ExpandUntilFound(childItemsControl, itemToFind, autoExpandedItems, ref foundItem, ref itemFound);
                }
            }
        }

        private void OnTreeViewItemMouseUp(object sender, MouseEventArgs e)
        {
            // Walks up from the clicked element to the enclosing node. A release outside any node
            // leaves the drop-down open.
            var item = (e.OriginalSource as DependencyObject).FindVisualParent<TreeViewItem>();
            if (item != null)
            {
                mouseSelectedItem = item;
                IsDropDownOpen = false;
            }
        }

        private async void UpdateSelectedItemFromTreeDeffered()
        {
            // The runner is created on first use and then reused by every later call. Each call
            // awaits ExecuteAsync, which runs the commit with a 500 ms delay.
            if (updateSelectedItemTask == null)
            {
                updateSelectedItemTask = new DeferredTaskRunner(() =>
                {
                    UpdateSelectedItemFromTree();
                    return Task.FromResult(true);
                }, millisecondsDelay: 500);
            }
            await updateSelectedItemTask.ExecuteAsync();
        }

        private void UpdateSelectedItemFromTree()
        {
            // A null tree selection leaves SelectedItem as it is. Assigning through the CLR setter
            // also selects the same node in the tree again.
            if (treeView?.SelectedItem != null)
            {
                SelectedItem = treeView?.SelectedItem;
            }
        }

        #endregion

        private Melnotro.Controls.Wpf.TreeView treeView;
        private Popup popup;
        private ItemsControl popupRecentItemsControl;

        /// <summary>
        /// Set by a click in the tree, or by a manual pick that found its container; cleared each
        /// time the popup opens.
        /// </summary>
        private TreeViewItem mouseSelectedItem;
        /// <summary>
        /// The tree selection at the moment the popup opened, used to undo uncommitted navigation
        /// when it closes.
        /// </summary>
        private object originallySelectedItem;

        private DeferredTaskRunner updateSelectedItemTask;
    }
}
