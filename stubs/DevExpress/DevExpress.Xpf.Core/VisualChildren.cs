// Stand-in for DevExpress.Xpf.Core (DevExpress.Xpf.Core.Native): walking down the visual tree and detaching an element.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DevExpress.Xpf.Core.Native
{
    public static class VisualChildrenExtensions
    {
        /// <summary>All visual descendants, depth first, after the element itself when includeStartNode (not by default).</summary>
        public static IEnumerable<DependencyObject> VisualChildren(this DependencyObject element, bool includeStartNode = false)
        {
            if (includeStartNode)
            {
                yield return element;
            }
            if (!(element is Visual) && !(element is System.Windows.Media.Media3D.Visual3D))
            {
                yield break;
            }
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                foreach (var child in VisualChildren(VisualTreeHelper.GetChild(element, i), true))
                {
                    yield return child;
                }
            }
        }

        /// <summary>Takes the element out of the panel, decorator or content control that holds it.</summary>
        public static void RemoveFromVisualTree(this FrameworkElement element)
        {
            var parent = element.Parent ?? VisualTreeHelper.GetParent(element);
            switch (parent)
            {
                case Panel panel:
                    panel.Children.Remove(element);
                    break;
                case Decorator decorator:
                    decorator.Child = null;
                    break;
                case ContentPresenter presenter:
                    presenter.Content = null;
                    break;
                case ContentControl control:
                    control.Content = null;
                    break;
                case ItemsControl items:
                    items.Items.Remove(element);
                    break;
            }
        }
    }
}
