/*
 * Exposes the area-selection rectangle color as Color1 and the touch-selection rectangle color as
 * Color2. Both are read and written straight through Board.SystemOptions, with no local copy.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models
{
    public class AreaTouchRectangleSelectionColorModel : SystemColorModel
    {
        private const string AreaTouchRectangleSelectionColorName = "Area/Touch Rectangle Selection";

        public AreaTouchRectangleSelectionColorModel(Infra.BoardModel boardModel) : base(boardModel, AreaTouchRectangleSelectionColorName) { }

        public override uint Color1
        {
            get { return Board.SystemOptions.GetState_AreaRectangleSelectionColor(); }
            // Both setters redraw with RefreshView only, so unlike models that call
            // RefreshViewAndSetModified, they do not mark the document modified.
            set { Board.SystemOptions.SetState_AreaRectangleSelectionColor(value);
                  Board.RefreshView();
            }
        }

        public override bool HasColor1 { get { return true; } }

        public override uint Color2
        {
            get { return Board.SystemOptions.GetState_TouchRectangleSelectionColor(); }
            set { Board.SystemOptions.SetState_TouchRectangleSelectionColor(value);
                  Board.RefreshView();
            }
        }
    }
}
