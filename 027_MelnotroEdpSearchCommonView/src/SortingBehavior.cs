/*
 * Makes a grid sort custom-sorted columns in natural order. Both cell values are turned into
 * strings, nulls become empty strings, and NaturalStringComparer decides the order, so "item2"
 * comes before "item10".
 */
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Utils;
using DevExpress.Xpf.Grid;

namespace Melnotro.Edp.Search.Common.View
{
    public class SortingBehavior : Behavior<GridControl>
    {
        protected override void OnAttached()
        {
            base.OnAttached();

            AssociatedObject.CustomColumnSort += OnCustomColumnSort;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.CustomColumnSort -= OnCustomColumnSort;
            base.OnDetaching();
        }

        private void OnCustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            using (NaturalStringComparer cmp = new NaturalStringComparer())
            {
                string value1 = e.Value1?.ToString() ?? string.Empty;
                string value2 = e.Value2?.ToString() ?? string.Empty;

                e.Result = cmp.Compare(value1, value2);
            }

            // Marking the event handled makes the grid use this result instead of its default
            // comparison.
            e.Handled = true;
        }
    }
}
