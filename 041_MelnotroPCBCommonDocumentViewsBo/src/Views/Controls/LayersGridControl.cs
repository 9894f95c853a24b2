/*
 * Runs a text search over a master grid and the detail grids of all its rows, then reports a match
 * by scanning the rendered text. Search pushes the text to the master view, refreshes each detail
 * grid with the same text while IsFiltering is raised, and forces layout first. The match check
 * reads visual TextBlocks rather than data, so it only sees rows that have been rendered.
 */
using System;
using System.Linq;
using Melnotro.Controls.Wpf;
using DevExpress.Xpf.Grid;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Views.Controls
{
    public class LayersGridControl : Melnotro.Controls.Wpf.Grid
    {
        /// <summary>
        /// True only while detail grids are being refreshed inside Search; the finally block clears
        /// it even when that refresh throws.
        /// </summary>
        public bool IsFiltering { get; set; }

        public override bool Search(string searchText)
        {
            searchText = searchText ?? string.Empty;
            View.SearchPanelHighlightResults = !IsHighlightCustomSearchAdorners;
            View.SearchString = searchText;

            IsFiltering = true;
            try
            {
                this.RefreshDetailsDataSources(searchText);

                // Layout is forced before ExistsAnyFilteredRow so the visual tree reflects the new
                // filter when it is scanned.
                this.UpdateLayout();
            }
            finally
            {
                IsFiltering = false;
            }

            return this.ExistsAnyFilteredRow(searchText);
        }

        private void RefreshDetailsDataSources(string searchText)
        {
            // One index serves both the master list and the DetailDescriptors list, so the
            // descriptor at position N belongs to row N.
            int rowsCount = ((MasterRowsContainer) this.DataController.ListSource).Count;
            for (int index = 0; index < rowsCount; index++)
            {
                int rowHandle = this.GetRowHandleByListIndex(index);
                var currentDetailDescriptor = ((MultiDetailDescriptor) DetailDescriptor).DetailDescriptors[index] as
                    DataControlDetailDescriptor;
                var detailGrid = GetDetail(rowHandle, currentDetailDescriptor) as GridControl;
                // A detail grid that does not exist yet is created by expanding its master row,
                // which leaves that row expanded.
                if (detailGrid == null)
                {
                    // If not, force to fetch
                    this.ExpandMasterRow(rowHandle, currentDetailDescriptor);
                    detailGrid = GetDetail(rowHandle, currentDetailDescriptor) as GridControl;
                }

                if (detailGrid == null)
                {
                    throw new InvalidOperationException(
                        "detailGrid must not be null. Row not expanded correctly or not visible or rowHandle invalid");
                }

                detailGrid.View.SearchString = searchText;
                detailGrid.RefreshData();
            }
        }

        /// <summary>
        /// The match is a case-insensitive substring test on each TextBlock inside each RowControl;
        /// an empty search text matches any row with at least one TextBlock, because IndexOf of an
        /// empty string returns 0.
        /// </summary>
        private bool ExistsAnyFilteredRow(string searchText)
        {
            var allRowControls = DependencyObjectHelper.FindVisualChildren<RowControl>(this);
            foreach (var row in allRowControls)
            {
                if (DependencyObjectHelper.FindVisualChildren<Melnotro.Controls.Wpf.TextBlock>(row)
                    .Any(
                        tb => tb.Text.IndexOf(searchText, StringComparison.InvariantCultureIgnoreCase) > -1))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
