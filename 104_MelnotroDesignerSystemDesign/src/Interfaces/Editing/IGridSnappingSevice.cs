using System.Windows;

namespace Melnotro.Designer.SystemDesign.Interfaces.Editing
{
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;

    /// <summary>
    /// Represents a grid snapping service.
    /// </summary>
    public interface IGridSnappingSevice
    {
        /// <summary>
        /// Returns the point that was snapped on the grid with using window point.
        /// </summary>
        /// <param name="point">The point to snap.</param>
        /// <param name="gridSize">The grid size.</param>
        /// <param name="sheetProperties">The sheet properties.</param>
        /// <returns>Snapped point.</returns>
        Point GetPointOnGrid(Point point, double gridSize, PageProperties sheetProperties);

        /// <summary>
        /// Check if drawing document options have snapping to grid enabled.
        /// </summary>
        /// <param name="options">Drawing document options.</param>
        /// <returns> Whether snapping to grid is enabled or not. </returns>
        bool SnappingToGridEnabled(DrawingDocumentOptions options);
    }
}
