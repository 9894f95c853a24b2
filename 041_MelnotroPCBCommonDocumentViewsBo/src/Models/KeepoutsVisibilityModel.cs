/*
 * Maps a keepouts visibility toggle, opacity and draft flag onto the board's keepout settings in
 * its graphical configuration. Visibility comes from the keepout draw mode: any mode other than
 * eNone counts as visible. Showing the keepouts picks draft or normal mode from the cached IsDraft
 * value. DraftMode caches the board's draw mode in IsDraft on first read, and it writes to the
 * board only while the keepouts are visible.
 */
using System.Linq;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra;
using RT_PCB;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models
{
    public class KeepoutsVisibilityModel : VisibilityModelBase
    {
        protected const string KeepoutsVisibilityName = "Keepouts";

        public KeepoutsVisibilityModel(BoardModel model)
            : base(model, KeepoutsVisibilityName)
        {
        }

        public override bool IsVisible
        {
            get => Board.GraphicalConfiguration.GetState_KeepoutsDrawMode() != TDrawModeEx.eNone;

            set
            {
                if (value)
                {
                    // IsDraft == true treats null as not draft, so showing the keepouts before any
                    // DraftMode read picks normal mode.
                    Board.GraphicalConfiguration.SetState_KeepoutsDrawMode((IsDraft == true)
                        ? TDrawModeEx.eDrawMode_Draft
                        : TDrawModeEx.eDrawMode_Normal);
                }
                else
                    Board.GraphicalConfiguration.SetState_KeepoutsDrawMode(TDrawModeEx.eNone);
                Board.RefreshViewAndSetModified();
            }
        }

        public override float Opacity
        {
            // The selector ignores its layer argument, so with at least one layer the result is
            // the single keepout opacity; with no layers Enumerable.Max throws.
            get => Board.GetAllLayers().Max(layer => Board.GraphicalConfiguration.GetState_KeepoutsOpacity());

            set
            {
                foreach (var layer in Board.GetAllLayers())
                {
                    Board.GraphicalConfiguration.SetState_KeepoutsOpacity(value);
                }

                // Unlike the other setters, the refresh is handed to DelayedInvoke instead of
                // running inline.
                DelayedInvoke.Execute(() => Board.RefreshViewAndSetModified());
            }
        }

        public override bool DraftMode
        {
            get
            {
                // The first read stores whether the board is in draft mode; later reads return
                // that cached value until ResetDraftState clears it.
                return IsDraft ?? (IsDraft = Board.GraphicalConfiguration.GetState_KeepoutsDrawMode() == TDrawModeEx.eDrawMode_Draft).Value;
            }

            set
            {
                IsDraft = value;
                // While hidden, the draw mode stays eNone; the stored IsDraft choice takes effect
                // when IsVisible is next set to true.
                if (IsVisible)
                {
                    Board.GraphicalConfiguration.SetState_KeepoutsDrawMode(value
                        ? TDrawModeEx.eDrawMode_Draft
                        : TDrawModeEx.eDrawMode_Normal);
                    Board.RefreshViewAndSetModified();
                }
            }
        }
    }
}
