/*
 * Draws the alignment guide lines shown when a point is being snapped. Setting Point schedules a
 * redraw. OnRender then asks the alignment service whether the point lies within the snapping
 * distance of something on the page, using CheckPrimitiveFunction to choose which items count. If
 * it does, the returned offset is subtracted to get the aligned point, the service is asked for
 * the alignment lines through it, and each line is drawn dashed after mapping its ends from page
 * to canvas coordinates. Both services come from [Import] fields; if they are still null when
 * rendering, the exception is swallowed and nothing is drawn.
 */
namespace Melnotro.Designer.SdDrawing.Implementation.Rendering
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Windows.Media;

    using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
    using Melnotro.Designer.SystemDesign.Interfaces.Editing;
    using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;

    internal class PointSnappingControl : FrameworkElement
    {
        /// <summary>
        /// Backing field for Point. It is passed unchanged to the alignment service together with
        /// the page.
        /// </summary>
        private Point point;

        [Import]
        private IGraphicResourcesService graphicResourcesService;

        [Import]
        private IPrimitiveAlignmentService primitiveAlignmentService;

        public PointSnappingControl(DocumentPageControl pageControl)
        {
            this.PageControl = pageControl;
        }

        public DocumentPageControl PageControl { get; set; }

        public Point Point
        {
            get
            {
                return this.point;
            }
            // An equal value returns early so no redundant redraw is queued. Any other value
            // invalidates the visual and triggers OnRender again.
            set
            {
                if (this.point == value)
                {
                    return;
                }

                this.point = value;

                this.InvalidateVisual();
            }
        }

        /// <summary>
        /// Forwarded unchanged to the snapping-zone test to decide which document items take part.
        /// </summary>
        public Func<DrawingDocumentItem, bool> CheckPrimitiveFunction { get; set; }

        protected override void OnRender(DrawingContext drawingContext)
        {
            try
            {
                Vector transform;

                // When the point is outside every snapping zone, nothing is drawn and the overlay
                // stays empty. Otherwise transform holds the offset between the raw point and its
                // aligned position.
                if (!this.primitiveAlignmentService.IsPointInSnappingZone(
                    this.point,
                    this.primitiveAlignmentService.GetSnappingDistance(),
                    this.PageControl.Page,
                    this.CheckPrimitiveFunction,
                    out transform))
                {
                    return;
                }

                // The offset is removed before asking for lines. For example, a point at (105,50)
                // with an offset of (5,0) gives lines through (100,50).
                IEnumerable<AlignmentLine> alignmentLines =
                    this.primitiveAlignmentService.GetActualAlignmentLinesForPointOnPageForDrawing(
                        this.point - transform,
                        this.PageControl.Page);

                if (alignmentLines != null)
                {
                    // Thickness shrinks and dash length grows with zoom. At zoom 2 the thickness
                    // is 0.25 and each dash and gap is 6.
                    double zoomLevel = this.PageControl.ParentDocumentControl.ZoomLevel;
                    
                    var alignmentDashpatternLength = 3.0 * this.PageControl.ParentDocumentControl.ZoomLevel;

                    foreach (AlignmentLine alignmentLine in alignmentLines)
                    {
                        var lineStyle = new LineStyle
                            {
                                Color = alignmentLine.AlignmentType == AlignmentType.Edge ? Colors.MediumBlue : Colors.Green,
                                Thickness = 0.5 / zoomLevel,
                                DashPattern = new[] { alignmentDashpatternLength, alignmentDashpatternLength },
                            };

                        // Alignment line ends are page coordinates, so they are converted to
                        // canvas coordinates before drawing.
                        drawingContext.DrawLine(
                            this.graphicResourcesService.GetPen(lineStyle),
                            this.PageControl.PointOnPageToCanvas(
                                alignmentLine.StartPoint),
                            this.PageControl.PointOnPageToCanvas(
                                alignmentLine.EndPoint));
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
