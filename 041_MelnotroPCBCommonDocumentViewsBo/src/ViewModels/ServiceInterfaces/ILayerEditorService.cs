/*
 * Service that edits either a layer pair or a mechanical layer view model, and each call returns a
 * bool.
 */
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels.ServiceInterfaces;


namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels.ServiceInterfaces
{
    public interface ILayerEditorService
    {
        bool EditLayerPair(LayerPairEditorViewModel layerPair);

        bool EditMechanicalLayer(MechanicalLayerEditorViewModel mechanicalLayer);
    }
}
