/*
 * List item that keeps an existing selection intact when the mouse is pressed over an already
 * selected item.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Melnotro.Edp.PartSearch.Views.Common.Controls
{
    public class SupplyItemsListViewItem : ListViewItem
    {
        private bool deferSelection;

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // A single click on a selected item postpones the base selection logic until mouse-up.
            // Pressing on one item of a multi-selection therefore does not collapse the selection.
            if (e.ClickCount == 1 && IsSelected)
            {
                this.deferSelection = true;
                return;
            }
            base.OnMouseLeftButtonDown(e);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            if (deferSelection)
            {
                try
                {
                    base.OnMouseLeftButtonDown(e);
                }
                finally
                {
                    deferSelection = false;
                }
            }
            base.OnMouseLeftButtonUp(e);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            // Leaving the item before release cancels the postponed selection, so the selection
            // stays as it was.
            deferSelection = false;
            base.OnMouseLeave(e);
        }

        protected override void OnMouseRightButtonDown(MouseButtonEventArgs e)
        {
            // Right-clicking a selected item skips base handling, which keeps the current
            // selection.
            if (IsSelected)
            {
                return;
            }
            base.OnMouseRightButtonDown(e);
        }
    }
}
