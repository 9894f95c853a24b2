using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.Mvvm.UI.Interactivity;

namespace Melnotro.Controls.Wpf
{
    /// <summary>
    /// Selects the first item of the items control whose text contains SearchText. Hierarchical items are
    /// searched through the ItemsSource of the control's HierarchicalDataTemplate.
    /// </summary>
    public abstract class ItemsControlSearchBehavior<T> : Behavior<T> where T : ItemsControl
    {
        public static readonly DependencyProperty SearchTextProperty = DependencyProperty.Register(
            nameof(SearchText), typeof(string), typeof(ItemsControlSearchBehavior<T>),
            new PropertyMetadata(null, (d, e) => ((ItemsControlSearchBehavior<T>)d).OnSearchTextChanged((string)e.NewValue)));

        public string SearchText
        {
            get => (string)GetValue(SearchTextProperty);
            set => SetValue(SearchTextProperty, value);
        }

        /// <summary>Shows and selects the item in the control.</summary>
        protected abstract void SelectItem(object item);

        /// <summary>The item and its parents, from the item up to a root item; empty when the item is not in the control.</summary>
        protected IEnumerable<object> GetItemPath(object item)
        {
            var path = new List<object>();
            if (AssociatedObject != null && FindPath(AssociatedObject.Items.Cast<object>(), item, path))
                path.Reverse();
            return path;
        }

        protected virtual string GetItemText(object item)
        {
            var path = AssociatedObject?.DisplayMemberPath;
            if (string.IsNullOrEmpty(path) || item == null)
                return item?.ToString();
            return Convert.ToString(item.GetType().GetProperty(path)?.GetValue(item));
        }

        private void OnSearchTextChanged(string text)
        {
            if (AssociatedObject == null || string.IsNullOrEmpty(text))
                return;
            var found = AllItems(AssociatedObject.Items.Cast<object>())
                .FirstOrDefault(i => GetItemText(i)?.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0);
            if (found != null)
                SelectItem(found);
        }

        private IEnumerable<object> AllItems(IEnumerable<object> items)
        {
            foreach (var item in items)
            {
                yield return item;
                foreach (var child in AllItems(Children(item)))
                    yield return child;
            }
        }

        /// <summary>Depth-first search collecting the path from the root down to the item (root first).</summary>
        private bool FindPath(IEnumerable<object> items, object target, List<object> path)
        {
            foreach (var item in items)
            {
                path.Add(item);
                if (Equals(item, target) || FindPath(Children(item), target, path))
                    return true;
                path.RemoveAt(path.Count - 1);
            }
            return false;
        }

        private IEnumerable<object> Children(object item)
        {
            var template = AssociatedObject?.ItemTemplate as HierarchicalDataTemplate;
            var binding = template?.ItemsSource as Binding;
            var property = binding?.Path?.Path;
            if (string.IsNullOrEmpty(property) || item == null)
                return Enumerable.Empty<object>();
            var value = item.GetType().GetProperty(property, BindingFlags.Instance | BindingFlags.Public)?.GetValue(item) as IEnumerable;
            return value?.Cast<object>() ?? Enumerable.Empty<object>();
        }
    }
}
