/*
 * Draws dashed alignment lines for the item renderers registered through AddItemRenderer, which
 * are kept in a list and treated as one group. Each registered renderer's location and control
 * point events invalidate the visual. OnRender then asks IPrimitiveAlignmentService whether lines
 * are needed and which ones to draw, and maps their page coordinates to canvas through
 * PageControl.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;

namespace Melnotro.Designer.SdDrawing.Implementation.Rendering.Items
{
    /// <summary>
    /// Class that draws aligntment lines for the drawing item renderers.
    /// </summary>
    internal class PrimitiveSnappingControl : FrameworkElement
    {
        [Import]
        private IGraphicResourcesService graphicResourcesService;

        [Import]
        private IPrimitiveAlignmentService primitiveAlignmentService;

        /// <summary>
        /// Entries keep the order they were added in; the same renderer added twice is stored and
        /// subscribed twice, and each RemoveItemRenderer call undoes one of those.
        /// </summary>
        private readonly List<IDrawingItemRenderer> itemRenderers = new List<IDrawingItemRenderer>();     // renderer for each item of a primitive group

        public PrimitiveSnappingControl(DocumentPageControl pageControl)
        {
            this.PageControl = pageControl;
        }

        public DocumentPageControl PageControl { get; internal set; }

        public IEnumerable<IDrawingItemRenderer> ItemRenderers => itemRenderers;

        public void AddItemRenderer(IDrawingItemRenderer renderer)
        {
            renderer.ControlLocationChanged += this.ItemRenderer_ControlLocationChanged;
            renderer.ControlPointsChanged += this.ItemRenderer_ControlPointsChanged;
            this.itemRenderers.Add(renderer);
            this.InvalidateVisual();
        }

        public void RemoveItemRenderer(IDrawingItemRenderer renderer)
        {
            renderer.ControlLocationChanged -= this.ItemRenderer_ControlLocationChanged;
            renderer.ControlPointsChanged -= this.ItemRenderer_ControlPointsChanged;
            this.itemRenderers.Remove(renderer);
            this.InvalidateVisual();
        }

        private void ItemRenderer_ControlPointsChanged(object sender, EventArgs e)
        {
            this.InvalidateVisual();
        }

        private void ItemRenderer_ControlLocationChanged(object sender, EventArgs e)
        {
            this.InvalidateVisual();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            try
            {
                // The query is deferred and run again by Any, Count and the selection below;
                // renderers whose DrawingItem is null are left out of all of them.
                var primitivesWithRenderers =
                    from ir in this.itemRenderers where ir.DrawingItem != null select ir;

                // Nothing is drawn unless at least one item needs alignment lines; an empty list
                // also returns here, so the code below always has one or more renderers.
                if (!primitivesWithRenderers.Any(ir => primitiveAlignmentService.IsAlignmentLinesDrawingNeeded(ir.DrawingItem)))
                {
                    return;
                }

                // A single item uses the per-primitive query; two or more pass all their items as
                // an array to the group query.
                IEnumerable<AlignmentLine> alignmentLines = primitivesWithRenderers.Count() == 1
                    ? primitiveAlignmentService.GetActualAlignmentLinesForPrimitiveForDrawing(
                        primitivesWithRenderers.FirstOrDefault().DrawingItem)
                    : primitiveAlignmentService.GetActualAlignmentLinesForPrimitiveGroupForDrawing(
                        primitivesWithRenderers.Select(ir => ir.DrawingItem).ToArray());

                // A null result from the service draws nothing.
                if (alignmentLines != null)
                {
                    var zoomLevel = this.PageControl.ParentDocumentControl.ZoomLevel;
                    const int dashSize = 3;
                    var scaledDashSize = dashSize * this.PageControl.ParentDocumentControl.ZoomLevel;
                    foreach (var alignmentLine in alignmentLines)
                    {
                        // Edge alignments are medium blue and every other type green; at zoom 2
                        // the thickness is 0.25 and each dash entry is 6.
                        var alignmentLineStyle = new LineStyle
                        {
                            Color = (alignmentLine.AlignmentType == AlignmentType.Edge) ? Colors.MediumBlue : Colors.Green,
                            Thickness = 0.5 / zoomLevel,
                            DashPattern = new double[] { scaledDashSize, scaledDashSize }
                        };

                        drawingContext.DrawLine(
                            this.graphicResourcesService.GetPen(alignmentLineStyle),
                            this.PageControl.PointOnPageToCanvas(alignmentLine.StartPoint),
                            this.PageControl.PointOnPageToCanvas(alignmentLine.EndPoint));
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
