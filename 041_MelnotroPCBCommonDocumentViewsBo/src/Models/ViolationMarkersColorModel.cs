/*
 * Pairs the violation layer's own color with the waived-violation color. Color1 forwards to the
 * inherited layer color for the given layer, and Color2 becomes the waived violation color in
 * Board.SystemOptions, refreshed with RefreshView only.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models
{
    public class ViolationMarkersColorModel : LayerSystemColorModel
    {
        private const string ViolationMarkersColorName = "Violation / Waived Violation Markers";

        public ViolationMarkersColorModel(Infra.BoardModel boardModel, RT_PCB.IPCB_LayerObject layer)
            : base(boardModel, layer, ViolationMarkersColorName) { }

        public override uint Color1
        {
            get { return base.Color2; }
            set { base.Color2 = value; }
        }

        public override bool HasColor1 { get { return true; } }

        public override uint Color2
        {
            get { return Board.SystemOptions.GetState_WaivedViolationColor(); }
            set { Board.SystemOptions.SetState_WaivedViolationColor(value);
                  Board.RefreshView();
            }
        }
    }
}
