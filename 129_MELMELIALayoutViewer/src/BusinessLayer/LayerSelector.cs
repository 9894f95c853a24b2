/*
 * Holds the per-layer UI state (LayerData) in drawing order and groups runs of consecutive layers
 * of the same type. From this it builds rows for a tree-list control and mirrors the state into
 * PerBoardSettings. InitLayers rebuilds everything from name/type/colour tuples, overlays saved
 * settings, selects a component layer if nothing is selected, forms groups and raises
 * LayersInitialised. Most changes raise LayersChanged; grouping and colour resets also write the
 * layer and group lists back to the settings. Colour changes are forwarded to LayerColours, which
 * must know the same layer names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Controls.TreeList;
using MELMELIA.LayoutViewer.BusinessLayer.Settings;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    [Lifetime(Lifetime.Singleton, LifetimeScope.Project)]
    class LayerSelector : ILayerSelector
    {
        public event EventHandler LayersChanged;
        public event EventHandler<ValueEventArgs<string>> DeleteImageLayerEvent;
        public event EventHandler LayersInitialised;

        /// <summary>
        /// Layer names in the order given to InitLayers; a name's position equals its DrawingOrder,
        /// and group ranges are positions in this list.
        /// </summary>
        readonly List<string> m_layerOrder = new List<string>();
        readonly Dictionary<string, LayerData> m_layers = new Dictionary<string, LayerData>();
        /// <summary>
        /// Keyed by each group's FirstInOrder; only runs of two or more same-type layers are
        /// stored.
        /// </summary>
        readonly Dictionary<int, GroupData> m_groups = new Dictionary<int, GroupData>();
        readonly LayerColours m_layerColours;
        PerBoardSettings m_settings = new PerBoardSettings("");
        /// <summary>
        /// While non-empty, colour suppression is active: see SuppressLayerColour.
        /// </summary>
        readonly HashSet<string> m_overriddenLayers = new HashSet<string>();
        /// <summary>
        /// Decides whether saved selections are restored and whether a component layer is
        /// auto-selected.
        /// </summary>
        bool m_enableLayers = false;

        public LayerSelector(LayerColours layerColours)
        {
            m_layerColours = layerColours;
        }

        public void SetSettings(PerBoardSettings settings, bool loadLayers)
        {
            m_settings = settings;
            m_enableLayers = loadLayers;
        }

        private IEnumerable<LayerData> GetLayersFromGroup(GroupData group)
        {
            // Walks the group's position range and keeps only layers whose type matches the
            // group's type.
            for (int i = group.FirstInOrder; i <= group.LastInOrder; ++i)
            {
                var layerData = m_layers[m_layerOrder[i]];
                if (layerData.Type == group.Type) yield return layerData;
            }
        }

        private void OnLayersChanged()
        {
            LayersChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnDeleteImageLayer(string layerName)
        {
            DeleteImageLayerEvent?.Invoke(this, new ValueEventArgs<string>(layerName));
        }

        private void OnLayersInitialised()
        {
            LayersInitialised?.Invoke(this, EventArgs.Empty);
        }


        #region Properties

        public IEnumerable<string> Layers
        {
            get
            {
                return m_layers.Keys;
            }
        }

        // Setter
        public void SetLayerColour(string layerName, System.Drawing.Color colour)
        {
            // Throws for names unknown here; LayerColours.SetColour also throws if its own table
            // lacks the name.
            var layerData = GetLayerData(layerName);
            layerData.Colour = colour;
            m_layerColours.SetColour(layerName, colour);
            OnLayersChanged();
        }

        public void SetLayerOpacity(string layerName, float opacity)
        {
            var layerData = GetLayerData(layerName);
            layerData.Opacity = opacity;
            OnLayersChanged();
        }

        // Getter
        public float GetLayerOpacity(string layerName)
        {
            return GetLayerData(layerName).Opacity;
        }

        public bool IsLayerSelected(string layerName)
        {
            return GetLayerData(layerName).Selected;
        }

        public bool IsImageLayer(string layerName)
        {
            return GetLayerData(layerName).IsImageLayer;
        }

        public IEnumerable<string> SelectedLayers
        {
            get
            {
                return Layers.Where(IsLayerSelected);
            }
        }
        #endregion

        #region SetLayerSelection
        /// <summary>
        /// Unknown names throw partway through, leaving earlier layers already changed.
        /// FormOrderedGroups then saves to settings and raises LayersChanged.
        /// </summary>
        public void SelectMultipleLayers(IEnumerable<string> layerNames, bool select = true, bool clear = false)
        {
            if (clear)
            {
                foreach (var layerData in m_layers.Values)
                {
                    SetLayerSelectedCore(layerData, false);
                }
            }

            foreach (var layerName in layerNames)
            {
                var layerData = GetLayerData(layerName);
                SetLayerSelectedCore(layerData, select);
            }

            FormOrderedGroups();
        }

        public void SuppressLayerColours(IEnumerable<string> overriddenLayers)
        {
            // Respect the previous state, if not the duplicates
            if (overriddenLayers.All(layer => m_overriddenLayers.Contains(layer)))
                return;

            // Names are added before selecting so SuppressLayerColour sees them. If none were
            // overridden before, all layers are deselected first. Deselected non-overridden layers
            // then get SuppressColour true, overridden ones stay suppressed, and layers that
            // remain selected and are not overridden do not.
            var wasEmpty = m_overriddenLayers.Count == 0;
            m_overriddenLayers.AddRange(overriddenLayers);
            SelectMultipleLayers(overriddenLayers, true, wasEmpty);
        }

        /// <summary>
        /// Neither selection nor settings change here, and no event is raised.
        /// </summary>
        public void ClearLayerSuppression()
        {
            m_overriddenLayers.Clear();
            m_layers.Values.ForEach(x => x.SuppressColour = false);
        }

        #endregion

        #region TreeModel

        public IEnumerable<TreeListComboRow> RecalculateTreeModel()
        {
            var RowLookup = new List<TreeListComboRow>();

            foreach (var layerName in m_layerOrder)
            {
                if (m_layers.TryGetValue(layerName, out var layerData))
                {
                    var item = new TreeListComboRow(new string[] { layerData.Name, "" })
                    {
                        Name = layerData.Name,
                        Tag = layerData,
                    };

                    // Each row goes at the index equal to its DrawingOrder, with null padding for
                    // gaps.
                    var index = layerData.DrawingOrder;
                    while (index >= RowLookup.Count)
                    {
                        RowLookup.Add(null);
                    }
                    RowLookup[index] = item;
                }
            }

            // Insert Groups
            foreach (var groupData in m_groups.Values)
            {
                var group = new TreeListComboTable(groupData.Type, new string[] { groupData.Type })
                {
                    Tag = groupData
                };

                for (int i = groupData.FirstInOrder; i <= groupData.LastInOrder; ++i)
                {
                    // Grouped rows move into the group table and are nulled, and the table takes
                    // the first slot. For example, layers 0–3 with 1–2 grouped end up as [L0,
                    // Group(L1, L2), L3] after nulls are dropped.
                    if (RowLookup[i] != null)
                    {
                        group.AddTableRow(RowLookup[i]);
                        RowLookup[i] = null;
                    }
                }

                RowLookup[groupData.FirstInOrder] = group;
            }


            return RowLookup.Where(row => row != null);
        }

        public IEnumerable<string> GetLayersFromGroupNode(TreeListItem item)
        {
            if (item?.Tag is GroupData groupData)
            {
                return GetLayersFromGroup(groupData).Select(layer => layer.Name);
            }

            return Enumerable.Empty<string>();
        }

        /// <summary>
        /// Layers report their own opacity, groups report the median of their members, and anything
        /// else reports 1.
        /// </summary>
        public float GetNodeOpacity(TreeListItem item)
        {
            if (item?.Tag is LayerData layerData)
            {
                return layerData.Opacity;
            }

            if (item?.Tag is GroupData groupData)
            {
                return GetGroupOpacity(groupData);
            }

            return 1.0f;
        }

        #endregion



        #region SelectionChanged

        public void SetLayerSelected(LayerData layerData, bool select = true)
        {
            SetLayerSelectedCore(layerData, select);
            OnLayersChanged();
        }

        /// <summary>
        /// Null is ignored, which covers ShowComponentLayer finding no component layer.
        /// SuppressColour is recomputed after Selected because it reads it.
        /// </summary>
        private void SetLayerSelectedCore(LayerData layerData, bool select)
        {
            if (layerData == null)
            {
                return;
            }

            layerData.Selected = select;
            layerData.SuppressColour = SuppressLayerColour(layerData);
        }

        public void ClearLayers()
        {
            // Set all layers to off
            foreach (var layerData in m_layers.Values)
            {
                SetLayerSelectedCore(layerData, false);
            }
            OnLayersChanged();
        }

        public void SetGroupNodeSelected(TreeListItem item, bool select = true)
        {
            // Writes Selected directly rather than through SetLayerSelectedCore, so SuppressColour
            // keeps its previous value. LayersChanged is raised even when the item is not a group.
            if (item?.Tag is GroupData groupData)
            {
                foreach (var layer in GetLayersFromGroup(groupData))
                {
                    layer.Selected = select;
                }
            }

            OnLayersChanged();
        }
        #endregion

        #region Helper

        private void FormOrderedGroups()
        {
            // Backup old settings
            var oldGroupData = new Dictionary<int, GroupData>(m_groups);
            m_groups.Clear();

            // Create Groups
            GroupData group = null;
            int membersInGroup = 0;
            for (var layerIndex = 0; layerIndex < m_layerOrder.Count; ++layerIndex)
            {
                var layerName = m_layerOrder[layerIndex];
                var layerData = m_layers[layerName];

                // Reset group at group type changes
                if (group != null && group.Type != layerData.Type)
                {
                    group = null;
                }

                if (group == null)
                {
                    group = new GroupData
                    {
                        Type = layerData.Type,
                        FirstInOrder = layerIndex,
                    };
                    membersInGroup = 1;
                }
                else
                {
                    ++membersInGroup;
                    // A group is registered only when its second member appears, so single-layer
                    // runs never become groups.
                    if (membersInGroup == 2)
                    {
                        m_groups.Add(group.FirstInOrder, group);
                    }

                    group.LastInOrder = layerIndex;

                    group.Expanded = true;    // Default value is on
                    if (oldGroupData.TryGetValue(group.FirstInOrder, out var oldData))
                    {
                        group.Expanded = oldData.Expanded;
                    }
                }
            }

            SaveAndUpdate();
        }

        void SaveToSettings()
        {
            // The lists hold the same LayerData and GroupData objects, so later edits to those
            // objects are visible through the settings too.
            m_settings.LayerData = m_layers.Values.ToList();
            m_settings.GroupData = m_groups.Values.ToList();
        }

        void LoadFromSettings()
        {
            // Only colour, opacity and selection are copied, and only onto layers that exist; a
            // saved selection counts only when layers are enabled.
            foreach (var newData in m_settings.LayerData)
            {
                if (m_layers.TryGetValue(newData.Name, out var oldData))
                {
                    oldData.Colour = newData.Colour;
                    oldData.Opacity = newData.Opacity;
                    oldData.Selected = newData.Selected && m_enableLayers;
                }
            }

            // Saved groups replace the current ones; FormOrderedGroups rebuilds them afterwards
            // and uses these only for their Expanded flags.
            m_groups.Clear();
            foreach (var newGroupData in m_settings.GroupData)
            {
                m_groups[newGroupData.FirstInOrder] = newGroupData;
            }
        }

        void ShowComponentLayer()
        {
            // Runs only with layers enabled and nothing selected; it picks the first layer whose
            // type string equals the Component enum name.
            if (m_enableLayers && !m_layers.Any(l => l.Value.Selected))
            {
                var comp = m_layers.Values.FirstOrDefault(l => l.Type == Odb.LayerType.Component.ToString());
                SetLayerSelectedCore(comp, true);
            }
        }

        public void ResetColours()
        {
            // Every layer name here must exist in LayerColours, whose GetSystemDrawingColor
            // indexes its table directly.
            m_layerColours.ResetAllColours();
            foreach (var layer in m_layers)
            {
                layer.Value.Colour = m_layerColours.GetSystemDrawingColor(layer.Value.Name);
            }
            SaveAndUpdate();
        }

        public void ResetColour(string layerName)
        {
            m_layerColours.ResetColor(layerName);
            // Throws KeyNotFoundException for a name this selector doesn't know.
            m_layers[layerName].Colour = m_layerColours.GetSystemDrawingColor(layerName);
            SaveAndUpdate();
        }

        public void DeleteImageLayer(string layerName)
        {
            OnDeleteImageLayer(layerName);
        }

        private void SaveAndUpdate()
        {
            SaveToSettings();
            OnLayersChanged();
        }

        #endregion

        #region Init

        public void InitLayers(IEnumerable<(string type, string name, System.Drawing.Color colour, bool imageLayer)> layers)
        {
            m_layers.Clear();
            m_layerOrder.Clear();
            m_groups.Clear();

            int index = 0;
            // DrawingOrder is the position in the input. A duplicate name keeps the last LayerData
            // but is listed twice in the order list.
            foreach (var info in layers)
            {
                var layerData = new LayerData();
                m_layers[info.name] = layerData;

                layerData.Name = info.name;
                layerData.DrawingOrder = index;
                m_layerOrder.Add(info.name);

                layerData.Type = info.type;
                layerData.Colour = info.colour;
                layerData.Opacity = 1.0f;
                layerData.IsImageLayer = info.imageLayer;
                
                index++;
            }

            // Settings are loaded before ShowComponentLayer, so the component layer is chosen only
            // when the settings selected nothing, and before FormOrderedGroups, so saved Expanded
            // flags survive.
            LoadFromSettings();

            ShowComponentLayer();
            FormOrderedGroups();

            OnLayersInitialised();
        }

        #endregion

        /// <summary>
        /// Median of the members' opacities. For example, [0.2, 1, 0.5] gives 0.5, [0.2, 0.4, 0.6,
        /// 1] gives 0.5 × (0.4 + 0.6) = 0.5, and an empty group gives 1.
        /// </summary>
        private float GetGroupOpacity(GroupData groupData)
        {
            var opacityValues = new List<float>();
            opacityValues.AddRange(GetLayersFromGroup(groupData).Select(data => data.Opacity));

            opacityValues.Sort();

            if (opacityValues.Count == 0)
            {
                return 1.0f;
            }

            if (opacityValues.Count % 2 == 1)
            {
                return opacityValues[opacityValues.Count / 2];
            }
            else
            {
                return 0.5f * (opacityValues[opacityValues.Count / 2 - 1] + opacityValues[opacityValues.Count / 2]);
            }
        }

        /// <summary>
        /// With no overrides nothing is suppressed; otherwise overridden layers and unselected
        /// layers are suppressed.
        /// </summary>
        private bool SuppressLayerColour(LayerData layerData)
        {
            if (m_overriddenLayers.Count == 0)
                return false;

            if (m_overriddenLayers.Contains(layerData.Name))
                return true;

            return !layerData.Selected;
        }

        private LayerData GetLayerData(string layerName)
        {
            if (!m_layers.TryGetValue(layerName, out var layerData))
            {
                throw new ArgumentException("Layer " + layerName + " is not known");
            }

            return layerData;
        }
    }
}
