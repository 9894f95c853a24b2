/*
 * Splits a live collection of component layers into groups keyed by each layer's source identity
 * and name, and wraps each group in its own group adapter. The constructor fills the groups once
 * and subscribes to the collection, so any change of any kind rebuilds the whole dictionary from
 * scratch. Callers then read the group keys and fetch a group's adapter by key.
 */
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    public class ComponentLayerSourceCollectionTreeAdapter
        : LayerCollectionTreeAdapter, IGroupLayerSourceCollection
    {
        private BoardConfigurationViewModel board;
        private Dictionary<LayerGroupInfo, ComponentLayerStackGroupTreeAdapter> layerGroups = new Dictionary<LayerGroupInfo, ComponentLayerStackGroupTreeAdapter>();

        public ComponentLayerSourceCollectionTreeAdapter(BoardConfigurationViewModel board, RangeObservableCollection<ComponentLayerViewModel> componentLayers)        {
            Layers = componentLayers;
            this.board = board;
            componentLayers.CollectionChanged += OnCollectionChanged;
            CollectionType = CollectionType.ComponentLayer;
            FillItemGroups(componentLayers);
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The sender is the observed collection itself; if it cannot be cast, FillItemGroups
            // treats it as empty and the groups end up cleared.
            FillItemGroups(sender as IEnumerable<ComponentLayerViewModel>);
        }

        private void FillItemGroups(IEnumerable<ComponentLayerViewModel> layerSource)
        {
            layerGroups.Clear();


            if (layerSource == null) layerSource = Enumerable.Empty<ComponentLayerViewModel>();

            var groupInfos = new HashSet<LayerGroupInfo>();
            foreach (var layer in layerSource)
            {
                var groupInfo = new LayerGroupInfo(layer.SourceIdentity, layer.SourceName);
                if (!groupInfos.Contains(groupInfo)) groupInfos.Add(groupInfo);
            }

            foreach (var groupInfo in groupInfos)
            {
                // Layers are picked by Identity alone, so two keys that share an identity but
                // differ in name would each get every layer with that identity.
                var layers = layerSource.Where(x => x.SourceIdentity == groupInfo.Identity).ToList();
                layerGroups.Add(groupInfo, new ComponentLayerStackGroupTreeAdapter(board, layers, groupInfo));
            }
        }

        public LayerGroupInfo[] GetGroups()
        {
            return layerGroups.Keys.ToArray();
        }

        public ILayerCollectionTreeItem GetLayersForGroup(LayerGroupInfo groupInfo)
        {
            // An unknown group gets a fresh empty adapter that is not stored, so repeated calls
            // return different instances.
            if (!layerGroups.ContainsKey(groupInfo))
                return new ComponentLayerStackGroupTreeAdapter(board, Enumerable.Empty<ComponentLayerViewModel>(), groupInfo);
            return layerGroups[groupInfo];
        }
    }
}
