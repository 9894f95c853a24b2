/*
 * Snaps points to a grid anchored at the page's top-left margin corner and decides from document
 * options whether snapping should apply. The exported instance method forwards to the static
 * rounding routine. A non-positive grid size, or missing page properties or margin, leaves the
 * point unchanged.
 */
using System.ComponentModel.Composition;
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using System;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;

namespace Melnotro.Designer.SystemDesign.Implementation.Editing
{

    using Math = System.Math;
    [Export(typeof(IGridSnappingSevice))]
    class GridSnappingSevice : IGridSnappingSevice
    {
        public static Point GetLocationOnGrid(Point point, double gridSize, PageProperties sheetProperties)
        {
            if (gridSize <= 0 || sheetProperties == null || sheetProperties.Margin == null)
            {
                return point;
            }
            double Ynum = point.Y - sheetProperties.Margin.Top;
            double Xnum = point.X - sheetProperties.Margin.Left;
            // Each axis rounds its offset from the margin to the nearest whole grid step and adds
            // the margin back: with margin left 10, grid 5 and X 23, the offset 13/5 = 2.6 rounds
            // to 3, so X becomes 25.
            return new Point((int)Math.Round((Xnum)/gridSize, 0)*gridSize + sheetProperties.Margin.Left, (int)Math.Round((Ynum)/gridSize, 0)*gridSize + sheetProperties.Margin.Top);
        }

        public Point GetPointOnGrid(Point point, double gridSize, PageProperties sheetProperties)
        {
            return GetLocationOnGrid(point, gridSize, sheetProperties);
        }

        public bool SnappingToGridEnabled(DrawingDocumentOptions options)
        {
            return options.GridVisible && options.GridSize > 0 && options.SnapToGrid && options.SnapEnabled;
        }
    }
}
