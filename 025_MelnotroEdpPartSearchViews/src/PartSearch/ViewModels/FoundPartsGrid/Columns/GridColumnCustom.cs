/*
 * A grid column that refuses drags and left-button presses while it is not attached to a View.
 */
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Grid;

namespace Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels.FoundPartsGrid.Columns
{
    public class GridColumnCustom : GridColumn
    {
        protected override bool CanStartDragSingleColumn => View != null;

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // Marking the event handled keeps the base handling from running for a column without
            // a View.
            if (View == null)
            {
                e.Handled = true;
                return;
            }

            base.OnPreviewMouseLeftButtonDown(e);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if (View == null)
            {
                e.Handled = true;
                return;
            }

            base.OnMouseLeftButtonDown(e);
        }
    }
}
