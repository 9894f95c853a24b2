/*
 * Keeps the origin marker's color in Board.GraphicalConfiguration2D but its visibility in
 * Board.GraphicalConfiguration, so the two properties read different option objects. Both setters
 * call RefreshViewAndSetModified, so either change marks the document modified.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models
{
    public class OriginMarkerColorModel : SystemColorModel
    {
        private const string OriginMarkerColorName = "Origin Marker";
        public OriginMarkerColorModel(Infra.BoardModel boardModel) : base(boardModel, OriginMarkerColorName) { }

        public override uint Color2
        {
            get { return Board.GraphicalConfiguration2D.GetState_OriginMarkerColor(); }
            set { Board.GraphicalConfiguration2D.SetState_OriginMarkerColor(value);
                  Board.RefreshViewAndSetModified();
            }
        }

        public override bool IsVisible
        {
            get { return Board.GraphicalConfiguration.GetState_ShowOriginMarker(); }
            set { Board.GraphicalConfiguration.SetState_ShowOriginMarker(value);
                  Board.RefreshViewAndSetModified();
            }
        }

        public override bool CanBeHidden { get { return true; } }
    }
}
