/*
 * Pairs the layer's own color with the waived-error color. Color1 forwards to the layer color held
 * by LayerSystemColorModel, and Color2 becomes the waived DRC error color from
 * Board.SystemOptions.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models
{
    public class DrcErrorMarkersColorModel : LayerSystemColorModel
    {
        private const string DrcErrorMarkersColorName = "DRC Error / Waived DRC Error Markers";

        public DrcErrorMarkersColorModel(Infra.BoardModel boardModel, RT_PCB.IPCB_LayerObject layer)
            : base(boardModel, layer, DrcErrorMarkersColorName) { }

        public override uint Color1
        {
            // base.Color2 is the inherited layer-color property, not the override below, so Color1
            // never returns the waived color.
            get { return base.Color2; }
            set { base.Color2 = value; }
        }

        public override bool HasColor1 { get { return true; } }

        public override uint Color2
        {
            get { return Board.SystemOptions.GetState_WaivedDRCErrorColor(); }
            set { Board.SystemOptions.SetState_WaivedDRCErrorColor(value);
                  Board.RefreshView();
            }
        }
    }
}
