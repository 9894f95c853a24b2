using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Melnotro.LayerStackManager.UI.Controls.Breadcrumb
{
    /// <summary>
    /// A navigation trail: each item sits under the one before it; choosing an item navigates to
    /// it (the trail up to the selected item).
    /// </summary>
    public class Breadcrumb : Selector
    {
        public static readonly RoutedEvent NavigateToSelectedItemEvent =
            EventManager.RegisterRoutedEvent(nameof(NavigateToSelectedItem), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Breadcrumb));

        private int updateCount;

        public event RoutedEventHandler NavigateToSelectedItem
        {
            add { AddHandler(NavigateToSelectedItemEvent, value); }
            remove { RemoveHandler(NavigateToSelectedItemEvent, value); }
        }

        /// <summary>Starts changing the trail; selections meanwhile are not navigations.</summary>
        public void BeginUpdate()
        {
            if (updateCount++ == 0)
            {
                Items.Clear();
            }
        }

        public void EndUpdating()
        {
            if (updateCount > 0 && --updateCount == 0 && Items.Count > 0 && SelectedIndex != Items.Count - 1)
            {
                SelectedIndex = Items.Count - 1;
            }
        }

        /// <summary>Puts the item after its parent, dropping whatever followed the parent.</summary>
        public void AddTrail(object parent, object item)
        {
            var parentIndex = parent == null ? -1 : Items.IndexOf(parent);
            while (Items.Count > parentIndex + 1)
            {
                Items.RemoveAt(Items.Count - 1);
            }
            Items.Add(item);
        }

        /// <summary>The trail from the root to the selected item.</summary>
        public IList<object> GetTrail()
        {
            var last = SelectedIndex < 0 ? Items.Count - 1 : SelectedIndex;
            return Items.Cast<object>().Take(last + 1).ToList();
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (updateCount == 0 && SelectedItem != null)
            {
                RaiseEvent(new RoutedEventArgs(NavigateToSelectedItemEvent, this));
            }
        }
    }
}
