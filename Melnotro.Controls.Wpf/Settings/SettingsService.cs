using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Melnotro.Controls.Wpf.Settings
{
    /// <summary>One stored value of a component's settings.</summary>
    public interface ISetting
    {
        string SettingName { get; }

        object SettingValue { get; set; }

        /// <summary>Whether the value changed since it was read from the store.</summary>
        bool NeedsSaving { get; }

        RegistryValueKind RegistryType { get; }

        string SettingValueStringForRegistry { get; }
    }

    /// <summary>The settings of one component of one server.</summary>
    public interface ISettingsManager
    {
        void AddNewSetting<T>(string settingName, T settingValue);

        ISetting FindCachedSetting(string settingName);

        ISetting FindExisitingOrCachedSetting<T>(string settingName, T defaultValue);

        ISetting GetOrCreateSetting<T>(string settingName, T defaultValue);

        void SaveSettings();
    }

    public interface ISettingsFactory
    {
        ISettingsManager GetSettingsManager(string componentName, string serverName);
    }

    /// <summary>
    /// Hands out settings managers made by the registered factory. Until a factory is registered the
    /// settings are kept in memory for the session only.
    /// </summary>
    public static class SettingsService
    {
        private static ISettingsFactory factory;

        public static void RegisterFactory(ISettingsFactory settingsFactory)
        {
            factory = settingsFactory;
        }

        public static class SettingsFactory
        {
            public static ISettingsManager GetSettingsManager(string componentName, string serverName)
            {
                return factory?.GetSettingsManager(componentName, serverName) ?? new MemorySettingsManager();
            }
        }

        private class MemorySetting : ISetting
        {
            private object value;

            public MemorySetting(string name, object value)
            {
                SettingName = name;
                this.value = value;
            }

            public string SettingName { get; }

            public object SettingValue
            {
                get => value;
                set
                {
                    NeedsSaving |= !Equals(this.value, value);
                    this.value = value;
                }
            }

            public bool NeedsSaving { get; private set; }

            public RegistryValueKind RegistryType => value is int ? RegistryValueKind.DWord : value is double ? RegistryValueKind.Binary : RegistryValueKind.String;

            public string SettingValueStringForRegistry => Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        private class MemorySettingsManager : ISettingsManager
        {
            private readonly Dictionary<string, ISetting> settings = new Dictionary<string, ISetting>();

            public void AddNewSetting<T>(string settingName, T settingValue) => settings[settingName] = new MemorySetting(settingName, settingValue);

            public ISetting FindCachedSetting(string settingName) => settings.TryGetValue(settingName, out var setting) ? setting : null;

            public ISetting FindExisitingOrCachedSetting<T>(string settingName, T defaultValue) => FindCachedSetting(settingName);

            public ISetting GetOrCreateSetting<T>(string settingName, T defaultValue)
            {
                if (!settings.TryGetValue(settingName, out var setting))
                    settings[settingName] = setting = new MemorySetting(settingName, defaultValue);
                return setting;
            }

            public void SaveSettings()
            {
            }
        }
    }
}
