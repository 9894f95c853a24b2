/*
 * Builds grid layout info whose group-area indent is shifted by an Indent value, read from the
 * view that created a detail view when there is one, otherwise from the view itself.
 */
using DevExpress.Xpf.Grid;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Views.Controls
{
    public class GridViewInfoEx : GridViewInfo
    {
        #region Fields

        private readonly TableViewWithIndent tableView;

        #endregion

        #region Constructors

        public GridViewInfoEx(TableViewWithIndent view)
            : base(view)
        {
            tableView = view;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Detail views created through the three-argument constructor of TableViewWithIndent carry
        /// their owning view here, so that view's Indent is used.
        /// </summary>
        private TableViewWithIndent OriginationView
        {
            get { return tableView.OriginationView ?? tableView; }
        }

        public override double TotalGroupAreaIndent
        {
            // Example: a base indent of 20 and an Indent of 30 give 20 + 30 - 16 = 34.
            get { return base.TotalGroupAreaIndent + OriginationView.Indent - 16; }
        }

        #endregion
    }
}
