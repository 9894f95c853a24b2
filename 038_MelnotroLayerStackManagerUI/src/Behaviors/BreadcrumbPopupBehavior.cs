/*
 * Lets the user pick a navigation target from a tree view shown in a popup attached to a
 * breadcrumb. Each time the popup opens, the tree's first root is expanded and the breadcrumb's
 * selected item is selected in it. A double-click then walks up from the selected tree item to the
 * root, hands that chain to the INavigationSource and closes the popup. The selected and parent
 * containers are read by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Melnotro.LayerStackManager.UI.Controls.Breadcrumb;
using Melnotro.LayerStackManager.UI.ViewModels.Abstracts;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;

namespace Melnotro.LayerStackManager.UI.Behaviors
{
    public class BreadcrumbPopupBehavior : Behavior<System.Windows.Controls.Primitives.Popup>
    {
        public static readonly DependencyProperty SourceTreeViewProperty =
            DependencyProperty.Register(nameof(SourceTreeView), typeof(TreeView), typeof(BreadcrumbPopupBehavior), new PropertyMetadata(null));

        public static readonly DependencyProperty NavigationSourceProperty =
            DependencyProperty.Register(nameof(NavigationSource), typeof(INavigationSource), typeof(BreadcrumbPopupBehavior), new PropertyMetadata(null));

        public INavigationSource NavigationSource
        {
            get => (INavigationSource)GetValue(NavigationSourceProperty);
            set => SetValue(NavigationSourceProperty, value);
        }

        public TreeView SourceTreeView
        {
            get => (TreeView)GetValue(SourceTreeViewProperty);
            set => SetValue(SourceTreeViewProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Opened += OnPopupOpened;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Opened -= OnPopupOpened;
            base.OnDetaching();
        }

        private void OnPopupOpened(object sender, EventArgs e)
        {
            if (SourceTreeView == null) return;
            // Removing the handler before adding it keeps exactly one double-click subscription,
            // however often the popup opens.
            SourceTreeView.PreviewMouseDoubleClick -= OnMouseDoubleClick;
            SourceTreeView.PreviewMouseDoubleClick += OnMouseDoubleClick;

            if (AssociatedObject.PlacementTarget is Breadcrumb breadcrumb)
            {
                // Only the first top-level container is expanded, and the breadcrumb's selection
                // is searched for only beneath it.
                var treeViewRoot = SourceTreeView.ItemContainerGenerator.ContainerFromIndex(0) as TreeViewItem;
                treeViewRoot?.ExpandSubtree();
                TrySelectItemInTree(treeViewRoot, breadcrumb.SelectedItem);
            }
        }

        /// <summary>
        /// Depth-first search that selects the first container whose DataContext equals
        /// itemToSelect and returns true. A child whose container has not been generated comes back
        /// as null, returns false and is skipped.
        /// </summary>
        private bool TrySelectItemInTree(TreeViewItem item, object itemToSelect)
        {
            if (item == null)
                return false;

            // Check if the current item is the one we're looking for
            if (Equals(item.DataContext, itemToSelect))
            {
                item.IsSelected = true;
                return true;
            }
            // Iterate through the child items
            foreach (var childItem in item.Items)
            {
                // Recursively check child items
                if (TrySelectItemInTree(item.ItemContainerGenerator.ContainerFromItem(childItem) as TreeViewItem, itemToSelect))
                    return true;
            }

            return false;
        }


        private void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // SelectedContainer and ParentTreeViewItem are both read through GetPropertyValue. A
            // null result, whether from a missing property or a missing parent, ends the walk.
            var container = GetPropertyValue<TreeViewItem>(SourceTreeView, "SelectedContainer");

            if (container != null)
            {
                var trail = new List<object>();
                // Inserting at index 0 builds the trail root-first. Selecting C under B under A
                // gives [C], then [B, C], then [A, B, C].
                trail.Insert(0, container.DataContext);
                while (container != null)
                {
                    container = GetPropertyValue<TreeViewItem>(container, "ParentTreeViewItem");
                    if (container != null)
                        trail.Insert(0, container.DataContext);
                }

                if (trail.Count > 0)
                    NavigationSource?.SetNavigationPath(trail.ToList());
            }

            // The popup closes on every double-click, whether or not a container was selected.
            AssociatedObject.IsOpen = false;
        }

        /// <summary>
        /// Looks up a public or non-public instance property by name. It returns null when the
        /// property is absent or when its value is not a T.
        /// </summary>
        private T GetPropertyValue<T>(object source, string propertyName) where T : class
        {
            PropertyInfo property = source.GetType().GetProperty(propertyName, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            if (property == null)
                return null;

            return property.GetValue(source, null) as T;
        }
    }
}
