using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Controls.TreeList;
using MELMELIA.LayoutViewer.BusinessLayer.Settings;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    /// <summary>Implemented by LayerSelector.</summary>
    internal interface ILayerSelector
    {
        event EventHandler LayersChanged;
        event EventHandler<ValueEventArgs<string>> DeleteImageLayerEvent;
        event EventHandler LayersInitialised;
        void SetSettings(PerBoardSettings settings, bool loadLayers);
        IEnumerable<string> Layers { get; }
        void SetLayerColour(string layerName, System.Drawing.Color colour);
        void SetLayerOpacity(string layerName, float opacity);
        float GetLayerOpacity(string layerName);
        bool IsLayerSelected(string layerName);
        bool IsImageLayer(string layerName);
        IEnumerable<string> SelectedLayers { get; }
        void SelectMultipleLayers(IEnumerable<string> layerNames, bool select = true, bool clear = false);
        void SetLayerSelected(LayerData layerData, bool select = true);
        void SetGroupNodeSelected(TreeListItem item, bool select = true);
        void SuppressLayerColours(IEnumerable<string> overriddenLayers);
        void ClearLayerSuppression();
        IEnumerable<TreeListComboRow> RecalculateTreeModel();
        IEnumerable<string> GetLayersFromGroupNode(TreeListItem item);
        float GetNodeOpacity(TreeListItem item);
        void ClearLayers();
        void ResetColours();
        void ResetColour(string layerName);
        void DeleteImageLayer(string layerName);
        void InitLayers(IEnumerable<(string type, string name, System.Drawing.Color colour, bool imageLayer)> layers);
    }
}
