/*
 * Extends the DevExpress banded-view layout calculator so that, after a resize that corrects
 * widths, columns to the right of the resized one in the same band row are reset to their header
 * width. The band row is reached by reflection through the non-public BandRow property of
 * BaseColumn, and its Columns list is then read by name from whatever type that band row has.
 */
using System.Collections.Generic;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.Native;
using System.Windows;
using System.Windows.Controls;
using System.Reflection;

namespace Melnotro.BOM.Common.UI.Controls
{
    public class BandedViewColumnsLayoutCalculatorEx : BandedViewColumnsLayoutCalculator
    {
        /// <summary>
        /// Looked up once for the type and reused by every call to GetBandRowColumns.
        /// </summary>
        private static PropertyInfo BandRowInfo { get; } = typeof(BaseColumn).GetProperty("BandRow", BindingFlags.Instance | BindingFlags.NonPublic);

        protected List<ColumnBase> GetBandRowColumns(BaseColumn column)
        {
            var bandRow = BandRowInfo.GetValue(column);
            // Returns null when the column has no band row or when Columns is not a
            // List<ColumnBase>, because the as-cast yields null instead of throwing.
            return bandRow?.GetType().GetProperty("Columns").GetValue(bandRow) as List<ColumnBase>;
        }

        protected void SetColumnActualWidth(BaseColumn column, double newWidth)
        {
            column.Width = newWidth;
        }
        public BandedViewColumnsLayoutCalculatorEx(GridViewInfo viewInfo) : base(viewInfo)
        {
        }
        protected override void ApplyResizeCore(BaseColumn resizeColumn, double newWidth, double maxWidth, double indentWidth, bool correctWidths)
        {
            base.ApplyResizeCore(resizeColumn, newWidth, maxWidth, indentWidth, correctWidths);
            // The base resize always runs first; the extra pass only happens when width correction
            // was requested.
            if (!correctWidths)
                return;

            var bandRowColumns = GetBandRowColumns(resizeColumn);
            if (bandRowColumns == null)
                return;

            foreach (var column in bandRowColumns)
            {
                // Example: resizing the column at visible index 2 resets those at 3, 4 and so on,
                // while 0 to 2 keep the widths the base calculation gave them.
                if (column.VisibleIndex > resizeColumn.VisibleIndex)
                {
                    SetColumnActualWidth(column, GetColumnHeaderWidth(column));
                }
            }
        }
    }
}
