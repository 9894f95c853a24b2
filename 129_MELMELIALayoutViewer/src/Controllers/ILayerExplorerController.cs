using System;
using System.Collections.Generic;
using System.Drawing;
using Autofac;
using MELMELIA.LayoutViewer.BusinessLayer;
using MELMELIA.Controls.TreeList;
using MELMELIA.Collections;
using System.Windows.Forms;

namespace MELMELIA.LayoutViewer.Controllers
{
    /// <summary>Implemented by LayerExplorerController.</summary>
    internal interface ILayerExplorerController
    {
        IEnumerable<string> LayerNames { get; }
        event EventHandler LayersChanged;
        event EventHandler LayersInitialised;
        void ChangeOpacity(TreeListItem item, float opacity);
        Color GetNodeColour(TreeListItem item);
        float GetNodeOpacity(TreeListItem item);
        bool IsImageLayer(string layerName);
        bool IsLayerNode(TreeListItem item);
        bool ShouldShowColourForItem(TreeListItem item);
        bool IsLayerNodeSelected(TreeListItem item);
        bool IsNodeExpanded(TreeListItem item);
        IEnumerable<TreeListComboRow> RecalculateTreeModel();
        void ResetAllColours();
        void ResetLayerColour(string layerName);
        void DeleteImageLayer(string layerName);
        void LayerChecked(TreeListItem item, bool selected);
        void SelectThisLayerOnly(TreeListItem item);
        void SetGroupNodeExpanded(TreeListItem item, bool expanded);
        void SetLayerColour(string layerName, Color colour);
    }
}
