/*
 * Exposes the mechanical layer collection as a tree item of the mechanical kind, holding the live
 * collection itself rather than a copy.
 */
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    public class MechanicalLayerCollectionTreeAdapter
        : LayerCollectionTreeAdapter, IFilterableLayerCollection
    {
        public MechanicalLayerCollectionTreeAdapter(RangeObservableCollection<MechanicalLayerViewModel> mechanicalLayers)
        {
            Layers = mechanicalLayers;
            CollectionType = CollectionType.MechanicalLayer;
        }
    }
}
