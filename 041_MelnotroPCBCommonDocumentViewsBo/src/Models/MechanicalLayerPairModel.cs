/*
 * Represents one mechanical layer pair, holding top and bottom models and the pair's index in the
 * board's mechanical layer pairs. Assigning Top or Bottom removes the existing pair from the board
 * and, if that succeeds, adds a new pair with the replaced side. The top and bottom fields are
 * readonly, so the getters keep returning the models built in the constructor. PairKind reads and
 * writes the board's pair collection by PairIndex.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models
{
    public class MechanicalLayerPairModel : ComponentLayerModel
    {
        private readonly MechanicalLayerModel top;
        private readonly MechanicalLayerModel bottom;
        protected readonly int PairIndex;

        public MechanicalLayerPairModel(BoardConfigurationModel model, RT_PCB.IPCB_MechanicalLayer layerTop, RT_PCB.IPCB_MechanicalLayer layerBottom,
         int pairIndex, string stackID) : base(model)
        {
            top = new TopMechanicalLayerModel(model, layerTop);
            bottom = new BottomMechanicalLayerModel(model, layerBottom);
            PairIndex = pairIndex;

            // A null or empty stackID falls back to the stack identity of the top layer; the
            // source name is then looked up from whichever identity was chosen.
            SourceIdentity = string.IsNullOrEmpty(stackID) ? model.Board.GetStackIdentity(layerTop) : stackID;
            SourceName = model.Board.GetStackName(SourceIdentity);
        }

        public override LayerModel Top
        {
            get => top; 
            set
            {
                // A new pair is added only if removal succeeds, but the board is marked modified
                // either way. On success the new top layer leaves the available list and the old
                // top returns to it.
                if (Model.Board.RemoveMechanicalLayerPair(top.TV7Layer, bottom.TV7Layer))
                {
                    Model.AvailableMechanicalLayers.Remove(value as MechanicalLayerModel);
                    Model.Board.AddMechanicalLayerPair(SourceIdentity, value.TV7Layer, bottom.TV7Layer);
                    Model.AvailableMechanicalLayers.Add(top);
                }
                Model.Board.SetModified();
            }
        }

        public MechanicalLayerModel MechanicalTop => Top as MechanicalLayerModel;

        public override LayerModel Bottom
        {
            get => bottom;
            set
            {
                // Same remove-then-add sequence as Top, keeping the current top layer and pairing
                // it with the new bottom.
                if (Model.Board.RemoveMechanicalLayerPair(top.TV7Layer, bottom.TV7Layer))
                {
                    Model.Board.AddMechanicalLayerPair(SourceIdentity, top.TV7Layer, value.TV7Layer);
                }
                Model.Board.SetModified();
            }
        }

        public MechanicalLayerModel MechanicalBottom => Bottom as MechanicalLayerModel;

        public override RT_PCB.TMechanicalLayerPairKind PairKind {
            get
            {
                // Without a model or board it returns the enum default instead of querying the
                // board.
                if ((Model == null) || (Model.Board == null))
                {
                    return default(RT_PCB.TMechanicalLayerPairKind);
                }

                // Looked up by index, so PairIndex must match this pair's position in the board's
                // pair collection.
                return Model.Board.GetMechanicalLayerPairs().GetState_LayerPairKind(PairIndex);
            }
            set
            {
                Model.Board.GetMechanicalLayerPairs().SetState_LayerPairKind(PairIndex, value);
            }
        }
    }
}
