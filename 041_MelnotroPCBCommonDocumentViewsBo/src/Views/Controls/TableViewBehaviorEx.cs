/*
 * Replaces the default table view behavior so layout info comes from GridViewInfoEx.
 */
using DevExpress.Xpf.Grid;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Views.Controls
{
    public class TableViewBehaviorEx : GridTableViewBehavior
    {
        #region Constructors

        public TableViewBehaviorEx(TableView view)
            : base(view)
        {
        }

        #endregion

        #region Methods

        protected override GridViewInfo CreateViewInfo()
        {
            // The view must be a TableViewWithIndent; any other view type fails this cast.
            return new GridViewInfoEx((TableViewWithIndent) GridTableView);
        }

        #endregion
    }
}
