/*
 * Keeps one height value for a details layout in a settings manager chosen by view and module
 * name. The height setting is fetched or created on first access and seeded with the default
 * height. Changes reach storage only when Save is called.
 */
namespace Melnotro.Edp.Search.Common.View.Views.Details
{
    using System.Windows;

    using Melnotro.Controls.Wpf.Settings;

    /// <summary> Stores Datasheets Compact Details Layout specific settings. </summary>
    public class CompactDetailsLayoutSettings
    {       
        private readonly string elementName;
        private readonly ISettingsManager settingsManager;
        private readonly double defaultHeight;

        private ISetting heightSetting;

        public CompactDetailsLayoutSettings(CompactDetailsLayoutSettingsArgs args)            
        {
            this.elementName = args.ElementName;
            this.defaultHeight = args.DefaultHeight;
            this.settingsManager = Melnotro.Controls.Wpf.Settings.SettingsService.SettingsFactory.GetSettingsManager(args.ViewName, args.ModuleName);
        }

        /// <summary> Gets or sets container height. </summary>
        public double Height
        {
            get
            {
                // A stored double is returned as is. Any other value is parsed from its text, and
                // text that does not parse falls back to the default: "250" gives 250, while "abc"
                // gives 400 with the default args.
                if (this.HeightSetting.SettingValue is double height)
                {
                    return height;
                }

                return double.TryParse(this.HeightSetting.SettingValue.ToString(), out double value) ? value : this.defaultHeight;
            }
            set => this.HeightSetting.SettingValue = value;
        }

        /// <summary> Saves all settings. </summary>
        public void Save()
        {
            this.settingsManager.SaveSettings();
        }

        private ISetting HeightSetting => this.heightSetting ?? (this.heightSetting = this.LoadSetting("Height", this.defaultHeight));        

        protected ISetting LoadSetting<T>(string settingName, T defaultValue)
        {
            return this.settingsManager.GetOrCreateSetting(settingName, defaultValue);
        }         
    }
}
