/*
 * Grid behavior that expands the master row of each visible row whenever the grid receives a
 * non-null items source. The handler is added on attach and removed on detach.
 */
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Views.Behaviors
{
    class AutoExpandDetailRows : Behavior<TableView>
    {
        public TableView View { get { return AssociatedObject; } }
        public GridControl Grid { get { return (GridControl)View.DataControl; } }

        protected override void OnAttached()
        {
            base.OnAttached();
          Grid.ItemsSourceChanged += OnItemsSourceChanged;
        }

        private void OnItemsSourceChanged(object sender, ItemsSourceChangedEventArgs e)
        {
          if (e.NewItemsSource != null)
          {
            ExpandAllMasterRows();
          }
        }

        public void ExpandAllMasterRows()
        {
            int visibleRowCount = Grid.VisibleRowCount;
            for (int i = 0; i < visibleRowCount; i++)
            {
                // Rows are addressed by visible index and converted to row handles, which
                // ExpandMasterRow takes.
                int rowHandle = Grid.GetRowHandleByVisibleIndex(i);
                Grid.ExpandMasterRow(rowHandle, null);
            }
        }

        protected override void OnDetaching()
        {
          Grid.ItemsSourceChanged -= OnItemsSourceChanged;
          base.OnDetaching();
        }
    }
}
