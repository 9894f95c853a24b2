/*
 * Holds the dialog window's last position and size as nullable values for the PCB dialog view
 * model. Each setter goes through the base class's SetAndNotify, so changes raise property
 * notification.
 */
using Melnotro.LayerStackManager.UI.Settings;

namespace Melnotro.LayerStackManager.Module.Settings
{
    /// <summary>
    /// Provides LsmPcbDialogViewModel with view settings.
    /// </summary>
    public class LsmPcbDialogSettings : DocumentViewSettingsBase
    {
        /// <summary>
        /// Null means no value has been recorded yet.
        /// </summary>
        private double? windowLeft;
        private double? windowTop;
        private double? windowWidth;
        private double? windowHeight;

        public double? WindowLeft
        {
            get { return this.windowLeft; }
            set { SetAndNotify(ref this.windowLeft, value); }
        }

        public double? WindowTop
        {
            get { return this.windowTop; }
            set { SetAndNotify(ref this.windowTop, value); }
        }

        public double? WindowWidth
        {
            get { return this.windowWidth; }
            set { SetAndNotify(ref this.windowWidth, value); }
        }

        public double? WindowHeight
        {
            get { return this.windowHeight; }
            set { SetAndNotify(ref this.windowHeight, value); }
        }
    }
}
