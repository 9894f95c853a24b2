/*
 * Handles mouse input while the viewer is in selection mode. Pressing records a start point, and
 * dragging with the left button draws a rubber-band rectangle between that point and the pointer.
 * Hovering marks the nearest selectable as a transient and shows a tooltip for it. Releasing
 * selects what the rectangle covers, or the item nearest its centre, inside a
 * SelectionCommandCreator so that the change is added to the command history.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using SharpDX;
using SharpDX.Mathematics.Interop;
using MELMELIA.LayoutViewer.BusinessLayer.Settings;
using MELMELIA.LayoutViewer.Controllers;
using MELMELIA.LayoutViewer.PresentationLayer;
using Point = System.Drawing.Point;

namespace MELMELIA.LayoutViewer.BusinessLayer {
  internal class SelectModeService : ModeServiceBase {
    private readonly ISelectionManager m_selectionManager;
    private readonly LayoutViewerState m_layoutViewerState;
    private readonly IViewManager m_viewManager;
    private readonly CommandHistory m_commandHistory;
    private readonly ILayerSelector m_layerSelector;
    private readonly IOpacityManager m_opacityManager;
    private readonly LayoutViewerSettings m_layoutViewerSettings;
    private Point m_mouseStartPosition;

    public SelectModeService(ILayoutForm layoutForm, 
                             GeometrySelector geometrySelector, 
                             IRenderTaskManager renderTaskManager, 
                             IViewManager viewManager,  
                             CommandHistory commandHistory, 
                             IRenderer renderer, 
                             ISelectionManager selectionManager,
                             ILayerSelector layerSelector, 
                             LayoutViewerState layoutViewerState, 
                             IOpacityManager opacityManager, 
                             LayoutViewerSettings layoutViewerSettings) 
                              : base(layoutForm, geometrySelector, renderTaskManager, renderer) {
      m_selectionManager = selectionManager;
      m_viewManager = viewManager;
      m_commandHistory = commandHistory;
      m_layerSelector = layerSelector;
      m_layoutViewerState = layoutViewerState;
      m_opacityManager = opacityManager;
      m_layoutViewerSettings = layoutViewerSettings;
      SetInitialOpacities();
    }

    /// <summary>
    /// Component and net opacity both start at the muted level from settings when the service is
    /// constructed.
    /// </summary>
    private void SetInitialOpacities() {
      m_opacityManager.ComponentOpacity = m_layoutViewerSettings.MutedOpacity;
      m_opacityManager.NetOpacity = m_layoutViewerSettings.MutedOpacity;
    }

    /// <summary>
    /// The selectable under the pointer; Transients yields it alone, or nothing when it is null.
    /// </summary>
    private ISelectable m_transient;
    protected override IEnumerable<ISelectable> Transients {
      get {
        if (m_transient != null)
          yield return m_transient;
      }
    }

    public override Task OnMouseDownAsync(Point p) {
      m_mouseStartPosition = p;
      return Task.CompletedTask;
    }

    public override Task OnLeftMouseMoveAsync(Point p) {
      // Both points go through GetMousePosition, so the box uses the same coordinates the geometry
      // selector is queried with. Min and Max normalise it, so dragging in any direction gives
      // left ≤ right and top ≤ bottom.
      var pp = m_renderer.GetMousePosition(m_mouseStartPosition);
      var pn = m_renderer.GetMousePosition(p);

      var selectionRegion = new RawRectangleF(
        left: (float)System.Math.Min(pp.X, pn.X),
        top: (float)System.Math.Min(pp.Y, pn.Y),
        right: (float)System.Math.Max(pp.X, pn.X),
        bottom: (float)System.Math.Max(pp.Y, pn.Y));

      // The new list replaces any earlier rectangle, so only the current drag box is painted.
      m_renderer.Transients.Rectangles = new List<RawRectangleF> { selectionRegion };

      return m_renderer.PaintWindowAsync();
    }

    public override Task OnMouseMoveAsync(Point p) {
      var pp = m_renderer.GetMousePosition(p);
      // The nearest selectable of the current selection type becomes the hover transient, and the
      // location returned with it places the tooltip.
      var (transient, tooltiplocation) = m_geometrySelector.FindNearestSelectable(m_layoutViewerState.SelectionType, pp);
      var tooltipPoint = (RawVector2)tooltiplocation;
      SetCircuitViewItem(transient);
      m_transient = transient;
      DisplayToolTip(tooltipPoint, transient);
      // Any measure line is cleared before the transients are refreshed and painted.
      m_renderer.Transients.MeasureLine = null;
      SetTransients();
      return m_renderer.PaintWindowAsync();
    }

    public override Task OnMouseUpAsync(Point p) {
      // Disposing the creator at the end of this block compares the selection with the one
      // captured here and adds a command to the history if it changed. This happens before the
      // method returns.
      using (new SelectionCommandCreator(m_commandHistory, m_selectionManager, m_layerSelector, m_viewManager, m_opacityManager)) {
        // Without multiple selection, the new selection replaces the old one; with it, items are
        // added to what is already selected.
        if (!m_layoutViewerState.MultipleSelection)
          m_selectionManager.ClearSelection();

        var pp = m_renderer.GetMousePosition(m_mouseStartPosition);
        var pn = m_renderer.GetMousePosition(p);

        var selectionRegion = new RawRectangleF(
          left: (float)System.Math.Min(pp.X, pn.X),
          top: (float)System.Math.Min(pp.Y, pn.Y),
          right: (float)System.Math.Max(pp.X, pn.X),
          bottom: (float)System.Math.Max(pp.Y, pn.Y));

        var selectables = m_geometrySelector.FindSelectablesInRectangle(m_layoutViewerState.SelectionType, selectionRegion);

        // An empty result, as from a click with no drag, falls back to the item nearest the
        // rectangle's centre; for example, corners (10,20) and (30,40) give the centre (20,30).
        if (selectables.Count == 0) {
          var centrepoint = new RawVector2(0.5f * (pp.X + pn.X),0.5f * (pp.Y + pn.Y));
          var selectable = m_geometrySelector.FindNearestSelectable(m_layoutViewerState.SelectionType, centrepoint).Item1;
          selectables?.Add(selectable);
        }

        m_geometrySelector.SelectSelectables(m_layoutViewerState.SelectionType, selectables, true);
        // The drag box is cleared, and a full redraw is queued through the render task manager
        // instead of a direct window paint.
        m_renderer.Transients.Rectangles = new List<RawRectangleF>(); 
        m_renderTaskManager.Redraw();
        return Task.CompletedTask;
      }
    }

    /// <summary>
    /// Leaving the mode drops the hover transient, refreshes the transients and removes the
    /// tooltip, so nothing from this mode stays on screen.
    /// </summary>
    public override void Exit() {
      m_transient = null;
      SetTransients();
      m_layoutForm.ClearToolTip();
    }
  }
}
