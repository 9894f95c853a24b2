/*
 * Wraps one saved board layer set, exposing its stored name, lock, flip and active-layer state and
 * comparing that state against what the board currently shows. Equality follows the wrapped layer
 * set, so two models built over the same set compare equal.
 */
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models
{
    public class LayerSetModel
    {
        private readonly Infra.BoardModel board;
        private PCBInterfaces.IPCB_BoardLayerSet2 layerSet;

        public static List<LayerSetModel> GetAllLayerSets(Infra.BoardModel boardModel)
        {
            return boardModel.GetLayerSets().Select(layerset => new LayerSetModel(layerset, boardModel)).ToList();
        }

        public LayerSetModel(PCBInterfaces.IPCB_BoardLayerSet2 layerSet, Infra.BoardModel boardModel)
        {
            this.layerSet = layerSet;
            board = boardModel;
        }
        public string Name
        {
            get => layerSet.GetName();
            // The current name is passed as the lookup key, along with the set's unchanged active
            // layer, layers and view-from-bottom flag, so only the name changes.
            set => board.LayerSetManager.UpdateLayerSet_IPCB_BoardLayerSetManager2(Name, value, ActiveLayer, layerSet.GetLayers(), IsViewFromBottom);
        }

        public bool IsLocked => layerSet.GetState_IsLocked();
        public bool IsViewFromBottom => layerSet.GetState_ViewFromBottom();
        public Basic.TV7_Layer ActiveLayer => layerSet.GetState_ActiveLayer();
        /// <summary>
        /// True when any one of three checks fails: the visible layer set, the board flip state, or
        /// the current layer ID differs from what the set stores.
        /// </summary>
        public bool IsModified => !(board.GraphicalConfiguration.IsEqualLayerSet(layerSet.GetLayers()) &&
                                  board.GraphicalInterface.GetState_BoardFlipped() == layerSet.GetState_ViewFromBottom() &&
                                  board.CurrentLayer.ID == ActiveLayer.ID);

        public override bool Equals(object obj)
        {
            // Compares the wrapped interfaces with ==, which is reference equality; any object
            // that is not a LayerSetModel yields a null right side and so false.
            return layerSet == (obj as LayerSetModel)?.layerSet;
        }

        public override int GetHashCode()
        {
            return layerSet.GetHashCode();
        }
    }
}
