/*
 * Shows the selection color as Color1 and the highlight color as Color2. The selection color is
 * the stored color of the board's selection-mask layer, while the highlight color is a separate
 * Board.SystemOptions value. CanBeHidden is false and IsVisible is not overridden.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models
{
    public class SelectionAndHighlightColorModel : SystemColorModel
    {
        private const string DefaultColorForSelectionHighlightName = "Selection/Highlight";
        private readonly global::PCB.V7_Layer selectionLayer;

        public SelectionAndHighlightColorModel(Infra.BoardModel boardModel)
            : base(boardModel, DefaultColorForSelectionHighlightName)
        {
            // Resolved once, through the boardModel argument, and kept as a V7 layer so every
            // Color1 access reuses the same identifier.
            var layer = boardModel.GetLayerByConstant(RT_PCB.TLayerConstant.eLayerConstant_SelectionMask);
            selectionLayer = new global::PCB.V7_Layer(layer.V7_LayerID());
        }

        public override uint Color1
        {
            get { return Board.SystemOptions.GetState_LayerColors_V7(selectionLayer.Data); }
            set { Board.SystemOptions.SetState_LayerColors_V7(selectionLayer.Data, value);
                  Board.RefreshView();
            }
        }

        public override bool HasColor1 { get { return true; } }

        public override uint Color2
        {
            get { return Board.SystemOptions.GetState_HighlightColor(); }
            set { Board.SystemOptions.SetState_HighlightColor(value);
                  Board.RefreshView();
            }
        }

        public override bool CanBeHidden { get { return false; } }
    }
}
