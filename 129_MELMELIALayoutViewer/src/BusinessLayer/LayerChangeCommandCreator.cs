using System;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    /// <summary>
    /// Meant for a using block. It snapshots the selected layer names when created, and on Dispose
    /// it records one undoable command only if the selection changed.
    /// </summary>
    internal class LayerChangeCommandCreator : IDisposable
    {
        private readonly ILayerSelector m_layerSelector;
        private readonly CommandHistory m_commandHistory;
        private readonly HashSet<string> m_initialLayers;

        public LayerChangeCommandCreator(ILayerSelector layerController, CommandHistory commandHistory)
        {
            m_layerSelector = layerController;
            // The selection is copied now, so later changes to the selector do not affect this
            // baseline.
            m_initialLayers = new HashSet<string>(m_layerSelector.SelectedLayers.ToArray());
            m_commandHistory = commandHistory;
        }

        public void Dispose()
        {
            var selectedLayers = new HashSet<string>(m_layerSelector.SelectedLayers);
            // Compares the sets regardless of order, so reselecting the same layers adds no
            // history entry.
            if (selectedLayers.SetEquals(m_initialLayers)) return;
            // Passes the new selection first and the baseline second.
            var command = new CommandLayersChanged(m_layerSelector,
                                                              selectedLayers, m_initialLayers);
            m_commandHistory.Add(command);
        }
    }
}
