/*
 * Exposes the sheet line color as Color1, the sheet area color as Color2 and the sheet's
 * visibility through Board.PCBSheet. Unlike the other line/area models, every setter here calls
 * RefreshViewAndSetModified, so changing either color or toggling the sheet marks the document
 * modified.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models
{
    public class SheetLineAreaColorModel : SystemColorModel
    {
        private const string SheetLineAreaColorName = "Sheet Line/Area Color";

        public SheetLineAreaColorModel(Infra.BoardModel boardModel) : base(boardModel, SheetLineAreaColorName) { }

        public override uint Color1
        {
            get { return Board.SystemOptions.GetState_SheetLineColor(); }
            set { Board.SystemOptions.SetState_SheetLineColor(value);
                  Board.RefreshViewAndSetModified();
            }
        }

        public override bool HasColor1 { get { return true; } }

        public override uint Color2
        {
            get { return Board.SystemOptions.GetState_SheetAreaColor(); }
            set { Board.SystemOptions.SetState_SheetAreaColor(value);
                  Board.RefreshViewAndSetModified();
            }
        }

        public override bool IsVisible
        {
            // Visibility is the sheet's own show flag, not a layer toggle.
            get { return Board.PCBSheet.GetState_ShowSheet(); }
            set { Board.PCBSheet.SetState_ShowSheet(value);
                  Board.RefreshViewAndSetModified();
            }
        }

        public override bool CanBeHidden { get { return true; } }
    }
}
