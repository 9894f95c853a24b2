using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Melnotro.Controls.Wpf
{
    public static class VisualTreeExtensions
    {
        /// <summary>The nearest ancestor of type T in the visual tree (the logical tree where the visual one ends).</summary>
        public static T FindVisualParent<T>(this DependencyObject element) where T : DependencyObject
        {
            var current = element == null ? null : GetParent(element);
            while (current != null && !(current is T))
                current = GetParent(current);
            return current as T;
        }

        /// <summary>All descendants of type T in the visual tree, depth first.</summary>
        public static IEnumerable<T> FindVisualChildren<T>(this DependencyObject element) where T : DependencyObject
        {
            if (element == null)
                yield break;
            var count = element is Visual || element is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetChildrenCount(element) : 0;
            for (var i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                if (child is T typed)
                    yield return typed;
                foreach (var descendant in FindVisualChildren<T>(child))
                    yield return descendant;
            }
        }

        /// <summary>
        /// The descendants that pass <paramref name="accept"/>; the walk goes below an element only when
        /// <paramref name="acceptChildren"/> allows it.
        /// </summary>
        public static IEnumerable<DependencyObject> FindVisualChildren(this DependencyObject element, System.Func<DependencyObject, bool> accept, System.Func<DependencyObject, bool> acceptChildren)
        {
            return DependencyObjectHelper.FindVisualChildren<DependencyObject>(element, accept, acceptChildren);
        }

        private static DependencyObject GetParent(DependencyObject element)
        {
            return (element is Visual || element is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetParent(element) : null)
                ?? LogicalTreeHelper.GetParent(element);
        }
    }
}
