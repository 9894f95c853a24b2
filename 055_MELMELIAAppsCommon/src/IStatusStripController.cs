/*
 * Drives a status strip assigned through SetStrip: status text with an optional image, an error
 * flag, running state, progress bar visibility and building state.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MELMELIA.AppsCommon
{
    public interface IStatusStripController
    {
        void SetStrip(StatusStrip strip);
        void SetStatusText(string statusText);
        void SetStatusText(Image image, string statusText);
        void ClearStatus();
        void SetError(bool error);
        void SetRunningState(string runningState, Bitmap image);
        void ClearRunningState();
        void SetProgressBarVisible(bool visible);
        void SetBuildingState(string buildingState);
    }
}
