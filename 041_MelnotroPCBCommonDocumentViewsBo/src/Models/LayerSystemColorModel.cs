/*
 * Binds a color entry to one board layer. The layer's color lives in Board.SystemOptions and its
 * on/off state in Board.GraphicalConfiguration, both addressed by the V7 layer identifier captured
 * in the constructor.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models
{
    public class LayerSystemColorModel : SystemColorModel
    {
        private readonly global::PCB.V7_Layer layer;
        private static global::PCB.V7_Layer v7highlightLayer = new global::PCB.V7_Layer(RT_PCB.TV6_Layer.eHighlightLayer);

        /// <summary>
        /// The display name falls back to the layer's own name when name is null or empty. layer
        /// itself must not be null, since V7_LayerID() is called on it either way.
        /// </summary>
        public LayerSystemColorModel(Infra.BoardModel boardModel, RT_PCB.IPCB_LayerObject layer, string name = "")
            : base(boardModel, string.IsNullOrEmpty(name) ? layer.GetState_LayerName() : name)
        {
            this.layer = new global::PCB.V7_Layer(layer.V7_LayerID());
        }

        public override uint Color2
        {
            get { return Board.SystemOptions.GetState_LayerColors_V7(layer.Data); }
            set { Board.SystemOptions.SetState_LayerColors_V7(layer.Data, value);
                  Board.RefreshView();
            }
        }

        public override bool IsVisible
        {
            get { return Board.GraphicalConfiguration.GetState_ToggleLayers(layer.Data); }
            set { Board.GraphicalConfiguration.SetState_ToggleLayers(layer.Data, value);
                  Board.RefreshViewAndSetModified();
            }
        }

        public override bool CanBeHidden
        {
              // Only the highlight layer, matched by ID against the shared static instance,
              // reports that it cannot be hidden.
              get { return layer.ID != v7highlightLayer.ID; }
        }

    }
}
