/*
 * Groups a DevExpress grid by its first column every time the grid's items source changes.
 */
namespace Melnotro.Designer.SystemDesign.UI.Extensions.Behaviors
{
    using DevExpress.Mvvm.UI.Interactivity;
    using DevExpress.Xpf.Grid;

    public class GridGroupingBehavior : Behavior<GridControl>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            // Subscribed once on attach, so grouping is applied again after every later source
            // change.
            this.AssociatedObject.ItemsSourceChanged += this.OnAssociatedObjectItemsSourceChanged;
        }

        private void OnAssociatedObjectItemsSourceChanged(object sender, ItemsSourceChangedEventArgs e)
        {
            // A grid with no columns is left ungrouped.
            if (this.AssociatedObject.Columns.Count > 0)
            {
                this.AssociatedObject.Columns[0].GroupIndex = 0;
            }
        }
    }
}
