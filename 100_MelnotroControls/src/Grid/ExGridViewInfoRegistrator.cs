/*
 * Registers the view name "ExGridView" with the grid. A view created under that name is an
 * ExGridView, and its layout and state are calculated by ExGridViewInfo.
 */
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Text;
using DevExpress.Utils.Text.Internal;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;

namespace Melnotro.Controls.Grid
{
    public class ExGridViewInfoRegistrator : GridInfoRegistrator
    {
        public override string ViewName
        {
            // The same string as ExGridView's ViewName.
            get { return "ExGridView"; }
        }

        public override BaseView CreateView(GridControl grid)
        {
            return new Melnotro.Controls.GridView.ExGridView(grid);
        }

        public override BaseViewInfo CreateViewInfo(BaseView view)
        {
            // The as cast returns null when view is not a GridView, and that null is passed on to
            // the ExGridViewInfo constructor.
            return new ExGridViewInfo(view as DevExpress.XtraGrid.Views.Grid.GridView);
        }
    }
}
