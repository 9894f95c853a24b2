/*
 * Adds an adjustable Indent to a table view and links each detail view back to the view that
 * created it. Through CreateViewBehavior the view plugs in TableViewBehaviorEx, which builds the
 * GridViewInfoEx that applies the indent.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.Native;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Views.Controls
{
    public class TableViewWithIndent : TableView
    {
        #region Properties

        public double Indent { get; set; }

        public TableViewWithIndent OriginationView { get; private set; }
        #endregion


        #region Constructor

        public TableViewWithIndent(MasterNodeContainer masterRootNode,
            MasterRowsContainer masterRootDataItem,
            DataControlDetailDescriptor detailDescriptor)
            : base(masterRootNode, masterRootDataItem, detailDescriptor)
        {
            // Null when the owning grid's view is not a TableViewWithIndent, in which case
            // GridViewInfoEx falls back to this view's own Indent.
            OriginationView = ((GridControl) detailDescriptor.DataControl).View as TableViewWithIndent;
        }

        public TableViewWithIndent()
        {
        }

        #endregion

        #region Methods

        protected override DataViewBehavior CreateViewBehavior()
        {
            return new TableViewBehaviorEx(this);
        }

        #endregion
    }
}
