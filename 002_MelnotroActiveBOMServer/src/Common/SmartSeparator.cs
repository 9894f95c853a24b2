/*
 * A menu separator that shows itself only when it separates visible content. In design mode it
 * stays visible and untouched. Otherwise it starts collapsed and, after Loaded, posts
 * UpdateVisibility at Render priority, so the siblings' visibility is settled first. Its Parent
 * must be an ItemsControl, and only UIElement items in Items are considered.
 */
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Melnotro.ActiveBOM.Server.Common
{
    public class SmartSeparator : Separator
    {
        public SmartSeparator()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            Visibility = Visibility.Collapsed;
            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            Dispatcher.BeginInvoke((System.Action)UpdateVisibility, DispatcherPriority.Render);
        }

        private void UpdateVisibility()
        {
            // The flags hold more than their names say. noSiblingSeparatorBefore becomes true once
            // a visible non-separator item follows the previous separator. hasVisibleItemAfter
            // marks that this separator has been reached, and hasVisibleItemBefore marks that a
            // visible non-separator item follows it.
            bool hasVisibleItemBefore = false;
            bool hasVisibleItemAfter = false;
            bool noSiblingSeparatorBefore = false;

            var siblings = ((ItemsControl)Parent).Items
                                                 .OfType<UIElement>()
                                                 .Where(i => i.Visibility == Visibility.Visible || i == this);
            foreach (var sibling in siblings)
            {
                if (sibling == this)
                {
                    // Reaching this separator with no visible item since the previous separator,
                    // or since the start, ends the scan with the separator collapsed. Example: [A,
                    // Sep, this, B] collapses this one.
                    if (!noSiblingSeparatorBefore) break;
                    hasVisibleItemAfter = true;
                }
                else if (sibling is SmartSeparator || sibling is Separator)
                {
                    // Another separator right after this one, with no item in between, also leaves
                    // it collapsed.
                    if (hasVisibleItemAfter) break;
                    noSiblingSeparatorBefore = false;
                }
                else
                {
                    if (hasVisibleItemAfter)
                    {
                        hasVisibleItemBefore = true;
                        break;
                    }
                    noSiblingSeparatorBefore = true;
                }
            }

            // Example: [A, this, B] sets both flags and shows the separator, while [A, this]
            // collapses it.
            bool isVisible = hasVisibleItemBefore && hasVisibleItemAfter;
            Visibility = isVisible ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
