/*
 * Visual-tree search that finds the first descendant of type T passing an optional predicate, and
 * returns null when none exists.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Melnotro.Comments.UI.Utilities
{
    public static class FrameworkElementExtensions
    {
        public static T FindFirstChild<T>(this FrameworkElement element, Func<T, bool> predicate) where T: FrameworkElement
        {
            var childNumber = VisualTreeHelper.GetChildrenCount(element);

            var frameworkElements = new FrameworkElement[childNumber];
            // All direct children are tested first, so a matching child wins over any deeper
            // match. A null predicate accepts any T.
            for (var i = 0; i < childNumber; i++)
            {
                var child = VisualTreeHelper.GetChild(element, i) as FrameworkElement;
                frameworkElements[i] = child;
                if (!(child is T)) continue;

                if (predicate?.Invoke((T)child) ?? true)
                    return (T)child;
            }

            // Each child's subtree is then searched in order, depth first. Children that are not
            // FrameworkElements were stored as null, so their subtrees are skipped.
            for (var i = 0; i < childNumber; i++)
            {
                if (frameworkElements[i] == null) continue;
                var child = FindFirstChild(frameworkElements[i], predicate);
                if (child != null)
                    return child;
            }

            return null;
        }

        public static T FindFirstChild<T>(this FrameworkElement element) where T : FrameworkElement
        {
            return FindFirstChild<T>(element, null);
        }
    }
}
