/*
 * Immutable record of one selection change. It holds the view and opacities before and after, the
 * layers added, and the items newly selected or unselected. SelectionCommandCreator fills it for a
 * CommandSelectionChanged.
 */
using System.Collections.Generic;
using MELMELIA.LayoutViewer.Shapes;

namespace MELMELIA.LayoutViewer.BusinessLayer {
  internal struct SelectionChangedInfo {
    /// <summary>
    /// The parameters put net opacity before component opacity, unlike the assignments and
    /// properties, so callers must pass the values in that order.
    /// </summary>
    public SelectionChangedInfo(RenderView newView, 
                                RenderView oldView, 
                                IEnumerable<string> addedLayers, 
                                IEnumerable<IHighlightable> selectedItems, 
                                IEnumerable<IHighlightable> unselectedItems, 
                                float netOpacity, 
                                float originalNetOpacity, 
                                float componentOpacity, 
                                float originalComponentOpacity) {

      NewView = newView;
      OldView = oldView;
      AddedLayers = addedLayers;
      SelectedItems = selectedItems;
      UnselectedItems = unselectedItems;
      ComponentOpacity = componentOpacity;
      OriginalComponentOpacity = originalComponentOpacity;
      NetOpacity = netOpacity;
      OriginalNetOpacity = originalNetOpacity;
    }

    /// <summary>
    /// NewView and the plain opacity values hold the state after the change; OldView and the
    /// Original values hold the state before it.
    /// </summary>
    public RenderView NewView { get; }
    public RenderView OldView { get; }
    public IEnumerable<string> AddedLayers { get; }
    public IEnumerable<IHighlightable> SelectedItems { get; }
    public IEnumerable<IHighlightable> UnselectedItems { get; }
    public float ComponentOpacity { get; }
    public float OriginalComponentOpacity { get; }
    public float NetOpacity { get; }
    public float OriginalNetOpacity { get; }
  }
}
