/*
 * Wraps one board layer as a view model, keyed by the layer ID captured at construction, and reads
 * each property live from the board's system options, graphical configuration or layer stack. Most
 * setters write through to the board and then call RefreshViewAndSetModified so the view redraws
 * and the document is flagged as changed. The Color setter refreshes instead with RefreshView and
 * FullUpdateView.
 */
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models
{
    public class LayerModel
    {
        /// <summary>
        /// Holds the layer object cast with "as", so it is null when the object passed in does not
        /// implement IPCB_LayerObject2; IsSingle is the only member that reads it.
        /// </summary>
        private readonly RT_PCB.IPCB_LayerObject2 layer;
        private readonly Basic.TV7_Layer layerID;
        protected readonly Infra.BoardModel Board;

        /// <summary>
        /// Builds a new model for each layer the board reports as visible, in the board's order,
        /// and returns a fresh list on every call.
        /// </summary>
        public static List<LayerModel> GetAllVisibleLayers(Infra.BoardModel boardModel)
        {
            return boardModel.GetAllVisibleLayers().Select(layer => new LayerModel(boardModel, layer)).ToList();
        }

        public LayerModel(Infra.BoardModel boardModel, RT_PCB.IPCB_LayerObject layerObject)
        {
            Board = boardModel;
            layer = layerObject as RT_PCB.IPCB_LayerObject2;
            // Taken once here; every later lookup and write is keyed by this ID rather than by the
            // layer object.
            layerID = layerObject.V7_LayerID();
        }

        public Basic.TV7_Layer TV7Layer => layerID;

        public uint Id => layerID.ID;

        /// <summary>
        /// Recomputed from the V7_Layer wrapper on every read, not cached.
        /// </summary>
        public int IndexInFamily => new global::PCB.V7_Layer(layerID).Number();

        public uint Color
        {
            get => Board.SystemOptions.GetState_LayerColors_V7(layerID);
            // Writes to the system options, then redraws with RefreshView and FullUpdateView;
            // unlike the other setters it does not call RefreshViewAndSetModified.
            set
            {
                Board.SystemOptions.SetState_LayerColors_V7(layerID, value);
                Board.RefreshView();
                Board.FullUpdateView();
            }
        }

        /// <summary>
        /// True only when the configuration allows toggling this layer and the layer is not among
        /// the currently active layers.
        /// </summary>
        public bool IsToggleAllowed =>
            Board.GraphicalConfiguration.GetState_ToggleLayerAllowed(layerID) &&
            !Board.GraphicalConfiguration.GetState_ActiveLayers().Contains(layerID);

        public bool IsVisible
        {
            get => Board.GraphicalConfiguration.GetState_ToggleLayers(layerID);
            set
            {
                Board.GraphicalConfiguration.SetState_ToggleLayers(layerID, value);
                Board.RefreshViewAndSetModified();
            }
        }

        public string Name
        {
            // A route tool path layer always reports this fixed name, whatever name the board
            // stores for it.
            get => IsRouteToolPath ? "Route Tool Path" : Board.LayerName(layerID);
            set
            {
                var layerObj = Board.LayerStack.LayerObject(layerID);
                // If the layer stack has no object for this ID, the rename is silently dropped and
                // no refresh happens.
                if (layerObj == null)
                    return;

                layerObj.SetState_LayerName(value);
                Board.RefreshViewAndSetModified();
            }
        }

        public bool IsUsed => Board.IsLayerUsed(layerID);
        public virtual bool IsMechanical => false;
        public bool IsRouteToolPath => Board.IsRouteToolPathLayer(layerID);

        public bool IsLinkedToSheet
        {
            get => Board.GraphicalConfiguration.GetState_MechLayerLinkedToSheet(layerID);
            set => Board.GraphicalConfiguration.SetState_MechLayerLinkedToSheet(layerID, value);
        }

        public override string ToString() => Name;

        public bool IsSingle
        {
            get => layer.GetState_DisplayInSingleLayerMode(); 
            set
            {
                layer.SetState_DisplayInSingleLayerMode(value);
                Board.RefreshViewAndSetModified();
            }
        }
    }
}
