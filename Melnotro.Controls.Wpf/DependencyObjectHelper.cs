using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Melnotro.Controls.Wpf
{
    public static class DependencyObjectHelper
    {
        public static T FindVisualParent<T>(DependencyObject element) where T : DependencyObject => element.FindVisualParent<T>();

        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject element) where T : DependencyObject => element.FindVisualChildren<T>();

        /// <summary>
        /// The descendants of type T that pass <paramref name="accept"/>; the walk goes below an element
        /// only when <paramref name="acceptChildren"/> allows it.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject element, Func<DependencyObject, bool> accept, Func<DependencyObject, bool> acceptChildren)
            where T : DependencyObject
        {
            if (element == null || !(element is Visual || element is System.Windows.Media.Media3D.Visual3D))
                yield break;
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                if (child is T typed && (accept == null || accept(child)))
                    yield return typed;
                if (acceptChildren == null || acceptChildren(child))
                    foreach (var descendant in FindVisualChildren<T>(child, accept, acceptChildren))
                        yield return descendant;
            }
        }
    }

    /// <summary>A panel holding grids; its active command is the editing going on in them.</summary>
    public class GridPanel : System.Windows.Controls.Grid
    {
        /// <summary>Ends editing in every grid of the panel without keeping the edited values.</summary>
        public void CancelActiveCommand()
        {
            foreach (var grid in this.FindVisualChildren<DevExpress.Xpf.Grid.GridControl>())
                grid.View?.HideEditor();
        }
    }

    /// <summary>The check box shown as a bullet in grid rows.</summary>
    public class InGridBulletCheckbox : CheckBox
    {
    }
}
