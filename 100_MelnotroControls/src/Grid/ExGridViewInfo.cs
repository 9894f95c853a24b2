/*
 * Sets up grid column header state so that a filter button is shown on every header that has one.
 * Each header's filter button is marked as filtered and visible. The button of a column that
 * really is filtered also gets the hot state. The header bounds are then recalculated for the
 * changed button.
 */
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Text;
using DevExpress.Utils.Text.Internal;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Melnotro.Controls.Grid
{
    class ExGridViewInfo : GridViewInfo
    {
        public ExGridViewInfo(DevExpress.XtraGrid.Views.Grid.GridView view) : base(view)
        { }

        protected override void CalcColumnInfoState(GridColumnInfoArgs ci)
        {
            base.CalcColumnInfoState(ci);

            foreach (DrawElementInfo item in ci.InnerElements)
            {
                var filterInfo = item.ElementInfo as GridFilterButtonInfoArgs;
                if (filterInfo != null)
                {
                    // The real filter state is saved before it is overwritten, so an actually
                    // filtered column can still be told apart by its hot state.
                    var isFiltered = filterInfo.Filtered;
                    filterInfo.Filtered = true;
                    item.Visible = true;
                    if (isFiltered)
                    {
                        item.ElementInfo.State = ObjectState.Hot;
                    }
                    Painter.ElementsPainter.Column.CalcObjectBounds(ci);
                }
            }
        }
    }
}
