/*
 * Exposes the signal and plane layer collection as a tree item of the signal kind, holding the
 * live collection.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    public class SignalLayerCollectionTreeAdapter : LayerCollectionTreeAdapter
    {
        public SignalLayerCollectionTreeAdapter(Infra.RangeObservableCollection<SignalAndPlaneLayerViewModel> signalLayers)
        {
            Layers = signalLayers;
            CollectionType = CollectionType.SignalLayer;
        }
    }
}
