using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;

namespace Melnotro.TemplateManager.Behaviors
{
    /// <summary>
    /// A class that contains a behaviour for disabling the group-collapsing of the given grid.
    /// </summary>
    public class DisableGridGroupCollapseBehavior : Behavior<GridControl>
    {
        /// <summary>
        /// Subscribes once attached so that every group collapse on the grid is intercepted.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.GroupRowCollapsing += new RowAllowEventHandler(OnGroupRowCollapsing);
        }

        /// <summary>
        /// Removes the handler before detaching; after this, groups on the grid can collapse again.
        /// </summary>
        protected override void OnDetaching()
        {
            AssociatedObject.GroupRowCollapsing -= new RowAllowEventHandler(OnGroupRowCollapsing);

            base.OnDetaching();
        }

        /// <summary>
        /// Refuses every collapse request, so group rows stay expanded and all rows remain visible.
        /// </summary>
        private void OnGroupRowCollapsing(object sender, RowAllowEventArgs e)
        {
            e.Allow = false;
        }
    }
}
