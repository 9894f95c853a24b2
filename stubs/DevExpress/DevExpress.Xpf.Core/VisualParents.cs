// Stand-in for DevExpress.Xpf.Core (DevExpress.Xpf.Core.Native): the chain of visual parents of an element.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace DevExpress.Xpf.Core.Native
{
    public static class VisualTreeExtensions
    {
        /// <summary>The element itself, then its visual parents up to the root.</summary>
        public static IEnumerable<DependencyObject> VisualParents(this DependencyObject element)
        {
            for (var current = element; current != null; current = current is Visual || current is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetParent(current) : null)
            {
                yield return current;
            }
        }

        /// <summary>The visual parents up to the root, after the element itself when includeStartNode.</summary>
        public static IEnumerable<DependencyObject> VisualParents(this DependencyObject element, bool includeStartNode)
        {
            return includeStartNode ? element.VisualParents() : System.Linq.Enumerable.Skip(element.VisualParents(), 1);
        }
    }
}
