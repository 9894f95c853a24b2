/*
 * Handles panning the view with the mouse. Mouse-down stores the pointer position and the renderer
 * offset; each move hands the previous and current points to the renderer and then advances the
 * stored position. On mouse-up, an offset that has changed is applied as the new view and recorded
 * in the command history as a pan from the old offset to the new one, followed by a full redraw.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using SharpDX;
using MELMELIA.LayoutViewer.PresentationLayer;
using Point = System.Drawing.Point;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    internal class PanModeService : ModeServiceBase
    {
        private readonly IProgressReporter m_progressReporter;
        private readonly IViewManager m_viewManager;
        private readonly CommandHistory m_commandHistory;

        private Point m_mouseLastPosition;
        private Vector2 m_originalOffset;

        public PanModeService(ILayoutForm layoutForm,
                              GeometrySelector geometrySelector,
                              IProgressReporter progressReporter,
                              IRenderTaskManager renderTaskManager,
                              IViewManager viewManager,
                              CommandHistory commandHistory,
                              IRenderer renderer)
            : base(layoutForm, geometrySelector, renderTaskManager, renderer)
        {
            m_progressReporter = progressReporter;
            m_viewManager = viewManager;
            m_commandHistory = commandHistory;
        }

        public override Task OnMouseDownAsync(Point p)
        {
            // Saves the starting offset so mouse-up can tell whether the view actually moved.
            m_mouseLastPosition = p;
            m_originalOffset = m_renderer.Offset;
            return Task.CompletedTask;
        }

        public override async Task OnLeftMouseMoveAsync(Point p)
        {
            await m_renderer.PanMouseMoveAsync(m_mouseLastPosition, p);
            // Updated after the renderer call, so each move pans by the step since the previous
            // event.
            m_mouseLastPosition = p;
        }

        public override Task OnMouseUpAsync(Point p)
        {
            Vector2 offsetOnMouseUp = m_renderer.GetOffsetOnPanMouseUp();
            // A click without movement leaves the offset unchanged, so nothing is recorded and no
            // redraw is requested.
            if (m_originalOffset != offsetOnMouseUp)
            {
                m_progressReporter.UpdateProgressMessage("Updating View");
                // The command is built from the pre-pan offset and the final offset at the current
                // zoom, before the view is updated.
                var command = new CommandPan(m_renderer.Zoom, m_originalOffset, offsetOnMouseUp, m_viewManager);
                m_renderer.UpdateView(new RenderView(m_renderer.Zoom, offsetOnMouseUp));
                m_commandHistory.Add(command);
                m_renderTaskManager.Redraw();
            }
            return Task.CompletedTask;
        }
    }
}
