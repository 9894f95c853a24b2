/*
 * Keeps a context menu from showing separators with nothing visible above them: each time the menu
 * opens, it queues a pass on the dispatcher that walks the items in order and shows a separator
 * only if a visible MenuItem came since the last separator. It then collapses a trailing visible
 * separator.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DevExpress.Mvvm.UI.Interactivity;

namespace Melnotro.BOM.Common.UI.Behaviors
{
	public class HideRedundantSeparatorsBehavior : Behavior<ContextMenu>
	{
		protected override void OnAttached()
		{
			AssociatedObject.Opened += Menu_Opened;
		}

		protected override void OnDetaching()
		{
			AssociatedObject.Opened -= Menu_Opened;
		}

		private void Menu_Opened(object sender, RoutedEventArgs args)
		{
			// Deferred to Render priority instead of running inside the Opened handler itself.
			Dispatcher.BeginInvoke(new System.Action(UpdateItemsVisibility), DispatcherPriority.Render);
		}

		private void UpdateItemsVisibility()
		{
			var hasVisibleItems = false;
			var items = AssociatedObject.Items.OfType<FrameworkElement>().ToList();
			foreach (var item in items)
			{
				if (item is Separator)
				{
					((Separator)item).Visibility = hasVisibleItems ? Visibility.Visible : Visibility.Collapsed;
					// The reset makes each group need its own visible item, so of two adjacent
					// separators the second is collapsed.
					hasVisibleItems = false;
				}
				else if (item is MenuItem && ((MenuItem)item).Visibility == Visibility.Visible)
				{
					hasVisibleItems = true;
				}
			}
			// Hidden items are skipped, so a separator followed only by hidden MenuItems is the
			// last visible item and gets collapsed.
			var lastItem = items.LastOrDefault(e => e.Visibility == Visibility.Visible) as Separator;
			if (lastItem != null)
				lastItem.Visibility = Visibility.Collapsed;
		}
	}
}
