/*
 * Walks the WPF visual tree: upward to find the nearest ancestor by type, or by type and name, and
 * downward to collect descendants into a list supplied by the caller. Downward searches stop
 * descending at a match, and they append to the list without clearing it, so several searches can
 * accumulate results, as the pin connection behavior does.
 */
namespace Melnotro.Designer.SystemDesign.UI.Extensions
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;

    public static class VisualHierarchyHelper
    {
        /// <summary>
        /// Returns the nearest visual ancestor of type T, never the child itself, or null once the
        /// root is passed.
        /// </summary>
        public static T FindParent<T>(DependencyObject child)
            where T : DependencyObject
        {
            // get parent item
            var parentObject = VisualTreeHelper.GetParent(child);

            // we've reached the end of the tree
            if (parentObject == null)
            {
                return null;
            }

            // check if the parent matches the type we're looking for
            var parent = parentObject as T;
            if (parent != null)
            {
                return parent;
            }

            // Recursion climbs one level per call, so its depth equals the distance to the match
            // or to the root.
            return FindParent<T>(parentObject);
        }

        /// <summary>
        /// Like FindParent, but an ancestor must match both the type and the exact, case-sensitive
        /// Name. Ancestors with the right type but another name are skipped.
        /// </summary>
        public static T FindParentByName<T>(DependencyObject child, string name)
            where T : FrameworkElement
        {
            // get parent item
            var parentObject = VisualTreeHelper.GetParent(child);

            // we've reached the end of the tree
            if (parentObject == null)
            {
                return null;
            }

            // check if the parent matches the type we're looking for
            var parent = parentObject as T;
            if (parent != null && parent.Name == name)
            {
                return parent;
            }

            return FindParentByName<T>(parentObject, name);
        }

        /// <summary>
        /// Depth-first, in child order, appending every outermost descendant of type T to items. A
        /// null parent adds nothing.
        /// </summary>
        public static void GetChildrenOfType<T>(DependencyObject parent, List<T> items)
            where T : DependencyObject
        {
            if (parent == null)
            {
                return;
            }

            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                var item = child as T;
                if (item != null)
                {
                    items.Add(item);
                    // Continue skips the match's own subtree, so a T nested inside another T is
                    // not collected.
                    continue;
                }

                // Non-matching children are searched further down.
                GetChildrenOfType(child, items);
            }
        }

        /// <summary>
        /// Same walk as GetChildrenOfType, but a descendant must also have the given Name. Elements
        /// of another type, or with another name, are searched through.
        /// </summary>
        public static void GetChildrenByName<T>(DependencyObject parent, string name, List<T> items)
            where T : FrameworkElement
        {
            if (parent == null)
            {
                return;
            }

            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                var item = child as T;
                if (item != null && item.Name == name)
                {
                    items.Add(item);
                    // Descendants of a match are not searched, so a same-named element nested
                    // inside a match is missed.
                    continue;
                }

                GetChildrenByName(child, name, items);
            }
        }
    }
}
