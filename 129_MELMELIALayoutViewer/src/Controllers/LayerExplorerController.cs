/*
 * Connects the layer explorer's tree-list items to an injected layer selector. It tells the two
 * kinds of node apart by their Tag: a ListViewItem whose Tag is LayerData is a layer node, and a
 * Tag of GroupData marks a group. Most queries and edits are passed to the selector, and layer
 * names are read from the node or its group. Selection changes run inside a
 * LayerChangeCommandCreator built from the selector and the command history.
 */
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
    [Lifetime(Lifetime.ContainerSingletonLifetime, LifetimeScope.LayoutViewer)]
    class LayerExplorerController : ILayerExplorerController
    {
        private readonly ILayerSelector m_layerSelector;
        private readonly CommandHistory m_commandHistory;

        public IEnumerable<string> LayerNames => m_layerSelector.Layers;

        /// <summary>
        /// The event accessors attach handlers directly to the selector's event, so the selector
        /// raises them and owns the subscription.
        /// </summary>
        public event EventHandler LayersChanged
        {
            add => m_layerSelector.LayersChanged += value;
            remove => m_layerSelector.LayersChanged -= value;
        }

        public event EventHandler LayersInitialised
        {
            add => m_layerSelector.LayersInitialised += value;
            remove => m_layerSelector.LayersInitialised -= value;
        }

        public LayerExplorerController(ILayerSelector layerSelector, CommandHistory commandHistory)
        {
            m_layerSelector = layerSelector;
            m_commandHistory = commandHistory;
        }

        /// <summary>
        /// A layer node changes just its own layer. Any other item is treated as a group, and every
        /// layer name the selector returns for it gets the same opacity. The early return keeps a
        /// layer node from also going down the group path.
        /// </summary>
        public void ChangeOpacity(TreeListItem item, float opacity)
        {
            if (IsLayerNode(item))
            {
                m_layerSelector.SetLayerOpacity(GetLayerNodeName(item), opacity);
                return;
            }
            
            foreach (var layerName in m_layerSelector.GetLayersFromGroupNode(item))
            {
                m_layerSelector.SetLayerOpacity(layerName, opacity);
            }
        }

        /// <summary>
        /// Gives an empty string when the item is not a ListViewItem or its Tag is not LayerData.
        /// </summary>
        private string GetLayerNodeName(TreeListItem item)
        {
            var layerData = (item as ListViewItem)?.Tag as LayerData;
            return layerData == null ? "" : layerData.Name;
        }

        private IEnumerable<string> GetLayersFromGroupNode(TreeListItem item)
        {
            return m_layerSelector.GetLayersFromGroupNode(item);
        }

        /// <summary>
        /// Groups, and items that are not list items, give Color.Empty.
        /// </summary>
        public Color GetNodeColour(TreeListItem item)
        {
            var layerData = (item as ListViewItem)?.Tag as LayerData;
            return layerData != null ? layerData.Colour : Color.Empty;
        }

        public float GetNodeOpacity(TreeListItem item)
        {
            return m_layerSelector.GetNodeOpacity(item);
        }

        public bool IsImageLayer(string layerName)
        {
            return m_layerSelector.IsImageLayer(layerName);
        }

        /// <summary>
        /// The null-conditional makes a null item, or a non-list item, count as not a layer node.
        /// </summary>
        public bool IsLayerNode(TreeListItem item)
        {
            return (item as ListViewItem)?.Tag is LayerData;
        }

        /// <summary>
        /// The item is cast directly here, so it is expected to be a ListViewItem. Layer nodes give
        /// true unless their data suppresses colour, and groups give false.
        /// </summary>
        public bool ShouldShowColourForItem(TreeListItem item)
        {
            var data = (item as ListViewItem).Tag as LayerData;

            return data != null && !data.SuppressColour;
        }

        public bool IsLayerNodeSelected(TreeListItem item)
        {
            var data = (item as ListViewItem).Tag as LayerData;

            return data != null && data.Selected;
        }

        /// <summary>
        /// Only GroupData carries an expanded flag, so layer nodes always report false.
        /// </summary>
        public bool IsNodeExpanded(TreeListItem item)
        {
            var tag = (item as ListViewItem)?.Tag as GroupData;

            return tag != null && tag.Expanded;
        }

        public IEnumerable<TreeListComboRow> RecalculateTreeModel()
        {
            return m_layerSelector.RecalculateTreeModel();
        }

        public void ResetAllColours()
        {
            m_layerSelector.ResetColours();
        }

        public void ResetLayerColour(string layerName)
        {
            m_layerSelector.ResetColour(layerName);
        }

        public void DeleteImageLayer(string layerName)
        {
            m_layerSelector.DeleteImageLayer(layerName);
        }

        /// <summary>
        /// The command creator is disposed only after the selector has been updated, and it is
        /// disposed even if the update throws.
        /// </summary>
        public void LayerChecked(TreeListItem item, bool selected)
        {
            using (new LayerChangeCommandCreator(m_layerSelector, m_commandHistory))
            {
                if (IsLayerNode(item))
                {
                    m_layerSelector.SetLayerSelected((LayerData)((ListViewItem)item).Tag, selected);
                }
                else
                {
                    m_layerSelector.SetGroupNodeSelected(item, selected);
                }
            }
        }

        /// <summary>
        /// A null item returns before any command creator is made.
        /// </summary>
        public void SelectThisLayerOnly(TreeListItem item)
        {
            if (item == null)
            {
                return;
            }

            using (new LayerChangeCommandCreator(m_layerSelector, m_commandHistory))
            {
                if (IsLayerNode(item))
                {
                    // The layer is named by the item's display Text, not by LayerData.Name, and is
                    // wrapped as a one-element sequence.
                    m_layerSelector.SelectMultipleLayers(((ListViewItem)item).Text.Singleton(), true, true);
                }
                else
                {
                    m_layerSelector.SelectMultipleLayers(GetLayersFromGroupNode(item), true, true);
                }
            }
        }

        /// <summary>
        /// This only writes the flag stored on the group's data; layer nodes and non-list items are
        /// ignored, and no event is raised.
        /// </summary>
        public void SetGroupNodeExpanded(TreeListItem item, bool expanded)
        {
            var tag = (item as ListViewItem)?.Tag as GroupData;
            if (tag != null)
            {
                tag.Expanded = expanded;
            }
        }

        public void SetLayerColour(string layerName, Color colour)
        {
            m_layerSelector.SetLayerColour(layerName, colour);
        }
    }
}
