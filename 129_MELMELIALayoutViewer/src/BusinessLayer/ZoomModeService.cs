using System.Collections.Generic;
using System.Threading.Tasks;
using SharpDX.Mathematics.Interop;
using MELMELIA.LayoutViewer.PresentationLayer;
using Point = System.Drawing.Point;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    /// <summary>
    /// Zoom mode: dragging draws a rectangle, and releasing zooms the view to it as one undoable
    /// command.
    /// </summary>
    internal class ZoomModeService : ModeServiceBase
    {
        private readonly IViewManager m_viewManager;
        private readonly CommandHistory m_commandHistory;
        private Point m_mouseStartPosition;

        public ZoomModeService(ILayoutForm layoutForm,
                               GeometrySelector geometrySelector,
                               IRenderTaskManager renderTaskManager,
                               IViewManager viewManager,
                               CommandHistory commandHistory,
                               IRenderer renderer)
            : base(layoutForm, geometrySelector, renderTaskManager, renderer)
        {
            m_viewManager = viewManager;
            m_commandHistory = commandHistory;
        }

        public override Task OnMouseDownAsync(Point p)
        {
            m_mouseStartPosition = p;
            return Task.CompletedTask;
        }

        public override Task OnLeftMouseMoveAsync(Point p)
        {
            var pp = m_renderer.GetMousePosition(m_mouseStartPosition);
            var pn = m_renderer.GetMousePosition(p);

            m_renderer.Transients.Rectangles = new List<RawRectangleF>
            {
                new RawRectangleF(System.Math.Min(pp.X, pn.X), System.Math.Min(pp.Y, pn.Y),
                                  System.Math.Max(pp.X, pn.X), System.Math.Max(pp.Y, pn.Y))
            };

            return m_renderer.PaintWindowAsync();
        }

        public override Task OnMouseUpAsync(Point p)
        {
            m_renderer.Transients.Rectangles = new List<RawRectangleF>();

            // A click without a drag has no rectangle to zoom to.
            if (p != m_mouseStartPosition)
            {
                RenderView newView = m_renderer.GetPositionFromRectangle(m_mouseStartPosition, p);
                var command = new CommandZoomToRectangle(m_viewManager.CaptureView(), newView, m_viewManager);
                m_viewManager.UpdateView(newView);
                m_commandHistory.Add(command);
            }

            m_renderTaskManager.Redraw();
            return Task.CompletedTask;
        }
    }
}
