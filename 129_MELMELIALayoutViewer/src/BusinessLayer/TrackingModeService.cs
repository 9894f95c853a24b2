/*
 * A mode that reports what lies under the mouse. Enter opens a tracking dialog. Each mouse move
 * finds the objects at the pointer, lists them in the dialog, sets their selectables as transients
 * and repaints. A click toggles a frozen state in which moves no longer update the dialog.
 * Hovering over dialog items replaces the transients with the hovered selectables and queues a
 * redraw. Enter must come before any mouse call or Exit, because they use the dialog it creates.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using SharpDX.Direct2D1;
using SharpDX.Mathematics.Interop;

using MELMELIA.Common;
using MELMELIA.Controls.Settings;
using MELMELIA.LayoutViewer.PresentationLayer;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    internal class TrackingModeService : ModeServiceBase
    {
        public TrackingModeService(ILayoutForm layoutForm, GeometrySelector geometrySelector, IRenderTaskManager renderTaskManager,
            IRenderer renderer, LayoutViewerState state) :
            base(layoutForm, geometrySelector, renderTaskManager, renderer)
        {
            m_state = state;
        }

        public override Task OnMouseMoveAsync(System.Drawing.Point p)
        {
            return TrackingPopulate(p);
        }

        public override Task OnMouseDownAsync(System.Drawing.Point p)
        {
            // Freezing returns without repainting. Unfreezing refreshes at once from the click
            // position.
            m_frozen = !m_frozen;

            return TrackingPopulate(p);
        }

        public override void Exit()
        {
            // Unsubscribing before Close stops hover events from the closing dialog from reaching
            // this mode.
            m_trackingDialog.HoverOverItems -= Dialog_HoverOverItems;
            m_trackingDialog.Close();
        }

        public override void Enter()
        {
            m_trackingDialog = new TrackingDialog(new NullFormLayoutSettings(), m_state);
            m_trackingDialog.HoverOverItems += Dialog_HoverOverItems;
            m_trackingDialog.Show(m_layoutForm);
        }

        private Task TrackingPopulate(System.Drawing.Point p)
        {
            var mousePosition = m_renderer.GetMousePosition(p);

            if (m_frozen)
                return Task.CompletedTask;

            var features = m_geometrySelector.FindObjectsAtPoint(mousePosition,
                                                                 m_state.Units);
            m_trackingDialog.SetFeatures(features);

            // Drops any measure line from the renderer's shared transients.
            m_renderer.Transients.MeasureLine = null;

            // Distinct removes selectables reported by more than one feature. The query is lazy
            // and is evaluated again each time it is enumerated.
            m_transients = features.SelectMany(s => s.Selectables).Distinct();

            SetTransients();

            return m_renderer.PaintWindowAsync();
        }

        private void Dialog_HoverOverItems(object sender, ValueEventArgs<IEnumerable<ISelectable>> e)
        {
            m_transients = e.Value;

            SetTransients();

            // Hover changes go through the render task manager, while the mouse handlers hand
            // their paint task back to the caller.
            m_renderTaskManager.Redraw(m_renderer.PaintWindowAsync);
        }

        protected override IEnumerable<ISelectable> Transients => m_transients;

        private readonly LayoutViewerState m_state;
        private bool m_frozen;
        private IEnumerable<ISelectable> m_transients = Enumerable.Empty<ISelectable>();
        private TrackingDialog m_trackingDialog;
    }
}
