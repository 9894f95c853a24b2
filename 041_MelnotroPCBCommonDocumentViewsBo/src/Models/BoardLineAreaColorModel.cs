/*
 * Maps the board line color to Color1 and the board area color to Color2, both stored in
 * Board.SystemOptions. Each setter writes the option and then calls RefreshView so the new color
 * is drawn, without marking the document modified.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models
{
    public class BoardLineAreaColorModel : SystemColorModel
    {
        private const string BoardLineAreaColorName = "Board Line/Area";

        public BoardLineAreaColorModel(Infra.BoardModel boardModel) : base(boardModel, BoardLineAreaColorName) { }

        public override uint Color1
        {
            get { return Board.SystemOptions.GetState_BoardLineColor(); }
            set { Board.SystemOptions.SetState_BoardLineColor(value);
                  Board.RefreshView();
            }
        }

        public override bool HasColor1 { get { return true; } }

        public override uint Color2
        {
            get { return Board.SystemOptions.GetState_BoardAreaColor(); }
            set { Board.SystemOptions.SetState_BoardAreaColor(value);
                  Board.RefreshView();
            }
        }
    }
}
