/*
 * Decides whether a balloon tip may be shown and records each showing.
 */
using MELMELIA.Settings;

namespace MELMELIA.Controls.Balloons
{
    public interface IBalloonTipManager
    {
        bool CanDisplay(BalloonTipDefinition balloon);

        void BalloonWasShown(BalloonTipDefinition balloon);
    }
}
