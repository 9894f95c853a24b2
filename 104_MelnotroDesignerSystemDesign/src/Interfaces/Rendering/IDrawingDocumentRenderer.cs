/*
 * Document-level renderer contract exposing a hit test at a window point, a settable zoom level,
 * the owning UI and the rendered document.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using System;
using System.Windows;

namespace Melnotro.Designer.SystemDesign.Interfaces.Rendering
{
    public interface IDrawingDocumentRenderer
    {
        /// <summary>
        /// options defaults to None and filterFunc to null, so a bare call passes no flags and no
        /// item filter.
        /// </summary>
        DrawingHitTestResult HitTest (Point windowPoint, DrawingHitTestOptions options = DrawingHitTestOptions.None, Func<DrawingDocumentItem, bool> filterFunc = null);

        double ZoomLevel { get; set; }

        IDrawingDocumentUI OwnerUI { get; }

        DrawingDocument Document { get; }
    }
}
