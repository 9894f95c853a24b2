/*
 * Renders a group item as an invisible placeholder. Its bounds are a fixed 1×1 rectangle at the
 * page origin, and its control-point and selection-indicator lists are empty arrays, so a group
 * offers nothing to drag or highlight on its own. The screen, PDF and geometry-change overrides
 * have empty bodies.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Selection;
using PdfSharp.Drawing;
using System.Windows;
using System.Windows.Media;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering
{
    public class GroupDrawingItemRenderer : DrawingItemRendererBase
    {
        private readonly GroupDrawingDocumentItem document;

        /// <summary>
        /// Chains to the page-renderer constructor first, so ControlLocation is already (0,0), the
        /// top-left of GetBounds, before the item is stored. With only that other constructor,
        /// DrawingItem and document stay null.
        /// </summary>
        public GroupDrawingItemRenderer(GroupDrawingDocumentItem document, IDrawingPageRenderer pageRenderer) : this(pageRenderer)
        {
            DrawingItem = document;
            this.document = document;
        }

        public GroupDrawingItemRenderer(IDrawingPageRenderer pageRenderer) : base(pageRenderer)
        {
            ControlLocation = GetBounds().TopLeft;
        }

        public override SystemDesign.Interfaces.Rendering.ControlPointData[] ControlPoints
        {
            get { return new SystemDesign.Interfaces.Rendering.ControlPointData[0]; }
        }

        public override DrawingDocumentItem DrawingItem
        {
            get;
        }

        public override SelectionIndicatorPrimitive[] SelectionIndicators
        {
            get { return new SelectionIndicatorPrimitive[0]; }
        }

        public override Rect GetBounds()
        {
            return new Rect(0, 0, 1, 1);
        }

        public override void OnGeometryChanged(bool invalidate)
        {
        }

        public override void RenderToPdf(XGraphics context)
        {
        }

        protected override void Render(DrawingContext drawingContext)
        {
        }
    }
}
