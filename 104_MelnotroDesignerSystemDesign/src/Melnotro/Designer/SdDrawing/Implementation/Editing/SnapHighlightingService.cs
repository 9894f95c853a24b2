/*
 * Turns snap primitives into highlighting primitives for a single page and stores them in the
 * editing's HighlightedItems. Each snap maps to the primitive type of the same name: arcs copy
 * their geometry, while points, lines and rectangles copy Points into a new array. Null snaps
 * clear highlighting with an empty dictionary.
 */
namespace Melnotro.Designer.SdDrawing.Implementation.Editing
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
    using Melnotro.Designer.SystemDesign.Interfaces.Editing;
    using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Highlighting;
    using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;
    using Melnotro.Designer.SystemDesign.Interfaces.UI;

    using Export = System.ComponentModel.Composition.ExportAttribute;

    [Export(typeof(ISnapHighlightingService))]
    internal class SnapHighlightingService : ISnapHighlightingService
    {
        public void HighlightSnaps(IDrawingDocumentEditing editing, DrawingDocumentPage page, IEnumerable<DrawingSnapPrimitive> snaps)
        {
            // The dictionary is assigned even when empty, so a null sequence replaces any earlier
            // highlighting rather than leaving it.
            var highlightPrimitives = new Dictionary<DrawingDocumentPage, HighlightingPrimitiveData[]>();
            if(snaps != null)
            {
                var highlightingPrimitives = new List<HighlightingPrimitiveData>();
                foreach(var snap in snaps)
                {
                    HighlightingPrimitiveData highlightingPrimitive;
                    switch (snap.SnapType)
                    {
                        case DrawingSnapType.Arc:
                            // Arc snaps copy center, start, middle and end points and radius;
                            // Points is not set for them.
                            highlightingPrimitive =
                                new HighlightingPrimitiveData
                                {
                                    PrimitiveType = HighlightingPrimitiveType.Arc,
                                    Arc = new HighlightingPrimitiveArc
                                    {
                                        Center = snap.Arc.Center,
                                        StartPoint = snap.Arc.StartPoint,
                                        MiddlePoint = snap.Arc.MiddlePoint,
                                        EndPoint = snap.Arc.EndPoint,
                                        Radius = snap.Arc.Radius,
                                    },
                                };
                            break;
                        case DrawingSnapType.Point:
                            highlightingPrimitive =
                                new HighlightingPrimitiveData
                                {
                                    PrimitiveType = HighlightingPrimitiveType.Point,
                                    Points = snap.Points.ToArray(),
                                };
                            break;
                        case DrawingSnapType.Line:
                            highlightingPrimitive =
                                new HighlightingPrimitiveData
                                {
                                    PrimitiveType = HighlightingPrimitiveType.Line,
                                    Points = snap.Points.ToArray(),
                                };
                            break;
                        case DrawingSnapType.Rectangle:
                            highlightingPrimitive =
                                new HighlightingPrimitiveData
                                {
                                    PrimitiveType = HighlightingPrimitiveType.Rectangle,
                                    Points = snap.Points.ToArray(),
                                };
                            break;
                        default:
                            // An unknown snap type throws before HighlightedItems is assigned, so
                            // the previous highlighting stays in place.
                            throw new Exception();
                    }

                    highlightingPrimitives.Add(highlightingPrimitive);
                }

                // Only the given page gets an entry. An empty sequence gives it an empty array,
                // whereas null leaves no entry at all.
                highlightPrimitives[page] = highlightingPrimitives.ToArray();
            }

            editing.HighlightedItems = highlightPrimitives;
        }
    }
}
