using System.Collections.Generic;
using System.Windows;

namespace Melnotro.Infrastructure.Wpf.Extensions
{
    public static class VisualTreeExtensions
    {
        /// <summary>The nearest ancestor of type T (visual tree first, then logical tree).</summary>
        public static T FindVisualParent<T>(this DependencyObject element) where T : DependencyObject
            => Melnotro.Controls.Wpf.VisualTreeExtensions.FindVisualParent<T>(element);

        /// <summary>All descendants of type T (a class or an interface such as IView) in the visual tree.</summary>
        public static IEnumerable<T> FindVisualChildren<T>(this DependencyObject element) where T : class
        {
            foreach (var child in Melnotro.Controls.Wpf.VisualTreeExtensions.FindVisualChildren<DependencyObject>(element))
            {
                if (child is T typed)
                    yield return typed;
            }
        }
    }
}
