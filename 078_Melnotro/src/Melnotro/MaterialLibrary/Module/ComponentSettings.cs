/*
 * Observable holder for a window's left, top, width and height, each a nullable double that stays
 * null until set. CreateSettingsSection wraps an instance in a settings section under the given
 * id, and each setter routes through SetAndNotify with the property name taken from nameof.
 */
using Melnotro.Infrastructure.Data;
using Melnotro.Infrastructure.Settings;
using System;

namespace Melnotro.MaterialLibrary.Module
{
    public class ComponentSettings : ObservableObject
    {
        #region private members
        
        private double? windowLeft;
        
        private double? windowTop;
        
        private double? windowWidth;
        
        private double? windowHeight;
        
        #endregion
        
        public static SettingsSection<ComponentSettings> CreateSettingsSection(SettingsSectionId sectionId, ComponentSettings settings)
        {
            return new SettingsSection<ComponentSettings>(sectionId)
            {
                Version = new Version(1, 0, 0, 0),
                Data = settings,
            };
        }

        #region public properties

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

        #endregion
    }
}
