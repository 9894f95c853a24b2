/*
 * Shows a balloon tip only when the manager allows it and the target is usable, then records the
 * showing with the manager. The async variants first wait one second and then make the same
 * checks, so the conditions are tested at display time rather than when the call was made.
 * ShowOnDockedTab finds the centre of a docked content's tab on its pane's tab strip and shows the
 * tip there, swallowing any exception.
 */
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Docking;

namespace MELMELIA.Controls.Balloons
{
    public static class IBalloonTipManagerExtensions
    {
        public static void Show(this IBalloonTipManager manager, BalloonTipDefinition balloonTip, Balloon balloon,
            ToolStripItem item)
        {
            // A hidden item or disposed balloon means nothing is shown or recorded, so the tip
            // stays eligible for a later attempt.
            if (manager.CanDisplay(balloonTip) && item.Visible && !balloon.IsDisposed)
            {
                balloon.Show(item, balloonTip);
                manager.BalloonWasShown(balloonTip);
            }
        }
        public static async Task ShowAsync(this IBalloonTipManager manager, BalloonTipDefinition balloonTip, Balloon balloon,
            ToolStripItem item)
        {
            await PreShowDelay();
            manager.Show(balloonTip, balloon, item);
        }

        public static void Show(this IBalloonTipManager manager, BalloonTipDefinition balloonTip, Balloon balloon,
            IWin32Window window, Point offset)
        {
            // A zero window handle counts as unusable, so the tip is neither shown nor recorded.
            if (manager.CanDisplay(balloonTip) && window.Handle != System.IntPtr.Zero && !balloon.IsDisposed)
            {
                balloon.Show(window, offset, balloonTip);
                manager.BalloonWasShown(balloonTip);
            }
        }
        public static async Task ShowAsync(this IBalloonTipManager manager, BalloonTipDefinition balloonTip, Balloon balloon,
            IWin32Window window, Point offset)
        {
            await PreShowDelay();
            manager.Show(balloonTip, balloon, window, offset);
        }

        /// <summary>
        /// Being async void, this cannot be awaited by callers; exceptions raised after the delay
        /// are caught below rather than reaching them.
        /// </summary>
        public static async void ShowOnDockedTab(this IBalloonTipManager manager, BalloonTipDefinition balloonTip,
            Balloon balloon, DockContent dockContent)
        {
            await PreShowDelay();
            try
            {
                DockPane pane = dockContent.Pane;
                if (dockContent != null && !dockContent.IsDisposed)
                {
                    if (pane?.TabStripControl is MelmeliaDockPaneStrip tabStrip && !tabStrip.IsDisposed)
                    {
                        var position = tabStrip.GetTabCentrePoint(dockContent);
                        // A null position means the strip gave no tab point for this content, so
                        // nothing is shown.
                        if (position != null)
                        {
                            // The pane is the window that the tab centre offset is relative to.
                            manager.Show(balloonTip, balloon, pane, position.Value);
                        }
                    }
                }
            }
            catch
            {
                // Nothing
            }
        }

        static Task PreShowDelay()
        {
            return Task.Delay(System.TimeSpan.FromMilliseconds(1000));
        }
    }
}
