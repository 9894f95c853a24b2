/*
 * Models signal and internal plane layers for the board configuration view. The factory collects
 * layers of both categories and orders them by their position in the board's layer stack. Type
 * labels a layer as Conductive or Non-Conductive on printed-electronics boards, and as Signal or
 * Plane otherwise. Positions in the layer stack and in the model's collection are computed on each
 * read.
 */
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models
{
    public class SignalAndPlaneLayerModel : LayerModel
    {
        private readonly BoardConfigurationModel model;
        private readonly global::PCB.V7_Layer layer;
        private readonly bool isPrintedElectronic;
        private readonly bool isPrintedNonConductive;

        public static List<SignalAndPlaneLayerModel> GetSignalAndPlaneLayers(BoardConfigurationModel model)
        {
            List<SignalAndPlaneLayerModel> signalAndPlaneLayers = new List<SignalAndPlaneLayerModel>();
            foreach (RT_PCB.IPCB_LayerObject layerObj in
                model.Board.GetLayersByCategory(model.Board.GetLayerIterator(),
                    Infra.TLayerCategory.eCategorySignalLayers,
                    Infra.TLayerCategory.eCategoryInternalPlanes))
            {
                signalAndPlaneLayers.Add(new SignalAndPlaneLayerModel(model, layerObj));
            }
            // PositionInLayerStack counts the stack layers before the first one with a matching
            // ID, so a layer missing from the stack sorts last with the full stack count.
            return signalAndPlaneLayers.OrderBy(layer => layer.PositionInLayerStack).ToList();
        }

        public SignalAndPlaneLayerModel(BoardConfigurationModel model, RT_PCB.IPCB_LayerObject layerObject) : base(model.Board, layerObject)
        {
            this.model = model;
            layer = new global::PCB.V7_Layer(layerObject.V7_LayerID());

            // Snapshot taken at construction; later changes to the board's printed-electronics
            // flag are not seen by this instance.
            isPrintedElectronic = model.Board.IsPrintedElectronic;

            // Non-conductive means an additive layer with electrical resistivity above zero. If
            // the board is not printed electronics, or the layer is not an IPCB_PhysicalLayer2,
            // the flag stays false, so a printed board labels the layer Conductive.
            if (isPrintedElectronic && layerObject is RT_PCB.IPCB_PhysicalLayer2 pcbPhysicalLayerElectronic)
            {
                isPrintedNonConductive = pcbPhysicalLayerElectronic.GetIsAdditiveLayer() &&
                    pcbPhysicalLayerElectronic.GetElectricalResistivity() > 0.0;
            }
        }

        public string Type
        {
            get
            {
                if (isPrintedElectronic)
                {
                    return isPrintedNonConductive ? "Non-Conductive" : "Conductive";
                }

                // On other boards the label comes from V7_Layer.IsSignalLayer.
                return layer.IsSignalLayer() ? "Signal" : "Plane";
            }
        }

        /// <summary>
        /// Returns position in layer stack
        /// </summary>
        public int PositionInLayerStack => Board.GetStackLayers().TakeWhile(layerObj => layerObj.V7_LayerID().ID != layer.ID).Count();

        /// <summary>
        /// Returns position in signalAndPlaneLayers collection
        /// </summary>
        public int PositionInCollection => model.SignalAndPlaneLayers.FirstOrDefault(x => x.Id == Id) is SignalAndPlaneLayerModel item ? model.SignalAndPlaneLayers.IndexOf(item) + 1 : 0;

        /// <summary>
        /// PositionInCollection is 1-based and 0 when absent, so for a member layer it runs from 1
        /// up to this count.
        /// </summary>
        public int CollectionItemsCount => model.SignalAndPlaneLayers.Count;
    }
}
