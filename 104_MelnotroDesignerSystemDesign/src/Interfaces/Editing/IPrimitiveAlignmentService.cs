/*
 * Primitive alignment service. It decides whether alignment lines should be drawn, and returns the
 * lines for one primitive, a group of primitives or a point on a page. It also checks whether
 * these fall within a snapping zone.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Melnotro.Designer.SystemDesign.Interfaces.Editing
{
    public interface IPrimitiveAlignmentService
    {
        bool IsAlignmentLinesDrawingNeeded(DrawingDocumentItem primitive);

        IEnumerable<AlignmentLine> GetActualAlignmentLinesForPrimitiveForDrawing(DrawingDocumentItem primitive);

        IEnumerable<AlignmentLine> GetActualAlignmentLinesForPrimitiveGroupForDrawing(DrawingDocumentItem[] primitives);

        IEnumerable<AlignmentLine> GetActualAlignmentLinesForPointOnPageForDrawing(Point point, DrawingDocumentPage page);

        /// <summary>
        /// Delta is passed by ref, so the caller supplies an initial value that the method may
        /// change.
        /// </summary>
        bool IsPrimitiveInSnappingZone(DrawingDocumentItem primitive, double snappingDistance, ref Vector delta);
        bool IsPrimitiveGroupInSnappingZone(DrawingDocumentItem[] primitives, double snappingDistance, ref Vector delta);
        /// <summary>
        /// CheckPrimitiveFunction is a predicate applied to page items, and delta is an out
        /// parameter, so every normal return must assign it.
        /// </summary>
        bool IsPointInSnappingZone(Point point, double snappingDistance, DrawingDocumentPage page, Func<DrawingDocumentItem,bool> checkPrimitiveFunction, out Vector delta);

        double GetSnappingDistance();
    }
}
