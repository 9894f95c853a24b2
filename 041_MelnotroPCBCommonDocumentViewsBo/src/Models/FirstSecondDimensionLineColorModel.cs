/*
 * Maps the first dimension line color to Color1 and the second to Color2, both read and written in
 * Board.SystemOptions. Each setter stores the value and then calls RefreshView, without marking
 * the document modified.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models
{
    public class FirstSecondDimensionLineColorModel : SystemColorModel
    {
        private const string FirstSecondDimensionLineColorName = "First/Second Dimension Line";

        public FirstSecondDimensionLineColorModel(Infra.BoardModel boardModel) : base(boardModel, FirstSecondDimensionLineColorName) { }

        public override uint Color1
        {
            get { return Board.SystemOptions.GetState_FirstDimensionLine(); }
            set { Board.SystemOptions.SetState_FirstDimensionLine(value);
                  Board.RefreshView();
            }
        }

        public override bool HasColor1 { get { return true; } }

        public override uint Color2
        {
            get { return Board.SystemOptions.GetState_SecondDimensionLine(); }
            set { Board.SystemOptions.SetState_SecondDimensionLine(value);
                  Board.RefreshView();
            }
        }
    }
}
