/*
 * Observable window position and size for the library dialog; MlDialogViewModel declares it as its
 * settings type and creates it as the default. The four nullable doubles start null, and each
 * setter routes through SetAndNotify with the property name from nameof.
 */
using Melnotro.Infrastructure.Data;

namespace Melnotro.MaterialLibrary.Module.Settings
{
    /// <summary>
    /// Same shape as ComponentSettings, but without a settings section factory.
    /// </summary>
    public class MlDialogSettings : ObservableObject
    {
        #region private members
        
        private double? windowLeft;
        
        private double? windowTop;
        
        private double? windowWidth;
        
        private double? windowHeight;
        
        #endregion

        public double? WindowLeft
        {
            get { return windowLeft; }
            set { SetAndNotify(ref windowLeft, value, nameof(WindowLeft)); }
        }

        public double? WindowTop
        {
            get { return windowTop; }
            set { SetAndNotify(ref windowTop, value, nameof(WindowTop)); }
        }

        public double? WindowWidth
        {
            get { return windowWidth; }
            set { SetAndNotify(ref windowWidth, value, nameof(WindowWidth)); }
        }

        public double? WindowHeight
        {
            get { return windowHeight; }
            set { SetAndNotify(ref windowHeight, value, nameof(WindowHeight)); }
        }
    }
}
