/*
 * Records a selection change as one command in the history by bracketing the work in a using
 * block. The constructor snapshots the selected items, the selected layers, the view and both
 * opacities. Dispose compares the current selection with that snapshot. When the two differ, it
 * packs the before and after states into a SelectionChangedInfo for a CommandSelectionChanged.
 */
using System;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.LayoutViewer.Shapes;

namespace MELMELIA.LayoutViewer.BusinessLayer {
  internal class SelectionCommandCreator : IDisposable {
    private readonly CommandHistory m_commandHistory;
    private readonly ISelectionManager m_selectionManager;
    private readonly ILayerSelector m_layerSelector;
    private readonly IViewManager m_viewManager;
    private readonly string[] m_initialLayers;
    private readonly IHighlightable[] m_initialSelectedItems;
    private readonly RenderView m_originalView;
    private readonly float m_originalNetOpacity;
    private readonly float m_originalComponentOpacity;
    private readonly IOpacityManager m_opacityManager;

    public SelectionCommandCreator(CommandHistory commandHistory,
                                   ISelectionManager selectionManager, 
                                   ILayerSelector layerSelector,  
                                   IViewManager viewManager,
                                   IOpacityManager opacityManager) {
      m_commandHistory = commandHistory;
      m_selectionManager = selectionManager;
      m_layerSelector = layerSelector;
      m_viewManager = viewManager;

      // ToArray fixes the selection now, because the manager's query is re-evaluated from the
      // highlight flags each time it is enumerated.
      m_initialSelectedItems = m_selectionManager.GetSelectedItems().ToArray();
      m_initialLayers = m_layerSelector.SelectedLayers.ToArray();
      m_originalView = m_viewManager.CaptureView();
      m_opacityManager = opacityManager;
      m_originalComponentOpacity = m_opacityManager.ComponentOpacity;
      m_originalNetOpacity = m_opacityManager.NetOpacity;
    }

    public void Dispose() {
      var selectedItems = m_selectionManager.GetSelectedItems();
      // Only the selected items decide whether a command is recorded; changes to view, layers or
      // opacity with an unchanged selection add nothing.
      if (selectedItems.IsSameSet(m_initialSelectedItems))
        return;

      var newView = m_viewManager.CaptureView();
      // Only newly selected layers are kept; layers deselected since the snapshot are not
      // recorded.
      var addedLayers = m_layerSelector.SelectedLayers.Except(m_initialLayers).ToArray();

      // Set differences give the change; for example, initial {A, B} and current {B, C} yield
      // unselected {A} and selected {C}.
      var unselectedItems = m_initialSelectedItems.Except(selectedItems).ToArray();
      var selectedItemsAll = selectedItems.Except(m_initialSelectedItems).ToArray();

      var componentOpacity = m_opacityManager.ComponentOpacity;
      var netOpacity = m_opacityManager.NetOpacity;

      var changedinfo = new SelectionChangedInfo(newView,
                                                 m_originalView,
                                                 addedLayers,
                                                 selectedItemsAll,
                                                 unselectedItems,
                                                 netOpacity,
                                                 m_originalNetOpacity,
                                                 componentOpacity,
                                                 m_originalComponentOpacity);
      var command = new CommandSelectionChanged(changedinfo, m_selectionManager, m_viewManager, m_layerSelector, m_opacityManager);
      m_commandHistory.Add(command);
    }
  }
}
