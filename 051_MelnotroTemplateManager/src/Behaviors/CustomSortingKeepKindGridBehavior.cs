using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;

namespace Melnotro.TemplateManager.Behaviors
{
    /// <summary>
    /// A class that contains a behaviour for sorting the contents of the given grid by keeping the group-kind order.
    /// </summary>
    public class CustomSortingKeepKindGridBehavior : Behavior<GridControl>
    {
        /// <summary>
        /// Subscribes to the grid's custom sort event so that sorting can be handled by this
        /// behaviour.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.CustomColumnSort += new CustomColumnSortEventHandler(OnCustomColumnSort);
        }

        /// <summary>
        /// Unsubscribes before detaching so the grid holds no reference to this behaviour
        /// afterwards.
        /// </summary>
        protected override void OnDetaching()
        {
            AssociatedObject.CustomColumnSort -= new CustomColumnSortEventHandler(OnCustomColumnSort);

            base.OnDetaching();
        }

        /// <summary>
        /// Handler invoked for each pair of rows the grid compares during a custom column sort.
        /// </summary>
        private void OnCustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
        }
    }
}
