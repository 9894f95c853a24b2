/*
 * Keeps the selection as IsHighlighted flags on the selectables of each geometry layer, not as a
 * separate list. Every query reads the flags at the time it is called, and every change writes
 * them directly.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using MELMELIA.Collections;
using MELMELIA.LayoutViewer.PresentationLayer;
using MELMELIA.LayoutViewer.Shapes;

namespace MELMELIA.LayoutViewer.BusinessLayer {
  [Lifetime(Lifetime.ExternallyOwned, LifetimeScope.RootContainer)]
  internal class SelectionManager : ISelectionManager {
    private readonly ILayerCollection m_layers;
    private readonly ILayoutForm m_layoutForm;

    public SelectionManager(ILayerCollection layers, ILayoutForm layoutForm) {
      m_layers = layers;
      m_layoutForm = layoutForm;
    }

    public bool IsAnythingSelected() {
      return m_layers.GeometryLayers.Any(l => l.IsAnythingHighlighted);
    }

    public IEnumerable<IHighlightable> GetSelectedItems() {
      return m_layers.GeometryLayers.SelectMany(l => l.AllSelectables).Where(x => x.IsHighlighted);
    }

    public void ClearSelection() {
      GetSelectedItems().ForEach(x => x.IsHighlighted = false);
    }

    /// <summary>
    /// Unselected items are cleared before selected ones are set, so an item that appears in both
    /// lists ends up highlighted; either list may be null.
    /// </summary>
    public void SetSelected(IEnumerable<IHighlightable> selected = null, IEnumerable<IHighlightable> unselected = null) {
      if (unselected != null)
        unselected.ForEach(x => x.IsHighlighted = false);

      selected?.ForEach(x => x.IsHighlighted = true);
    }
  }
}
