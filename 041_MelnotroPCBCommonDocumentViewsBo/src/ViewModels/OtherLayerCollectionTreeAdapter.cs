/*
 * Exposes the other-layer collection as a tree item of its kind, holding the live collection
 * rather than a copy.
 */
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    public class OtherLayerCollectionTreeAdapter
        : LayerCollectionTreeAdapter
    {
        public OtherLayerCollectionTreeAdapter(RangeObservableCollection<OtherLayerViewModel> otherLayers)
        {
            Layers = otherLayers;
            CollectionType = CollectionType.OtherLayer;
        }
    }
}
