/*
 * Reads, caches and writes a component's settings through the client's options manager, keyed by
 * setting name. A lookup tries the in-memory cache first, then storage, and otherwise creates the
 * setting from a default. SaveSettings writes only cached settings whose NeedsSaving flag is set.
 * With preloading, the constructor reads every stored value for the component as raw strings, and
 * later lookups parse those strings instead of querying storage. With no options manager, storage
 * lookups find nothing and saving does nothing, so settings come from defaults and stay in memory.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Melnotro.Controls.Wpf.Settings;
using RT_ClientServerInterface;
// ReSharper disable NotAccessedField.Local

namespace Melnotro.Edp.UI.Settings
{
    internal class SettingsManager : ISettingsManager
    {
        private readonly IDictionary<string, ISetting> settings = new Dictionary<string, ISetting>();
        private readonly IOptionsManager optionsManager; // can be null

        private readonly string serverName;
        private readonly string componentName;

        /// <summary>
        /// Filled only when usePreload is set and null otherwise, so it is read only on the
        /// usePreload branch.
        /// </summary>
        private readonly IDictionary<string, string> preloadedValues;
        private readonly bool usePreload;

        private IOptionsReader optionsReader; // will be initialized on first settings read
        private IOptionsWriter optionsWriter; // will be initialized on first settings write

        public SettingsManager(string componentName, string serverName, bool usePreload)
        {
            this.componentName = componentName;
            this.serverName = serverName;

            // The null-conditional chain leaves this null when there is no client or no options
            // manager; the lookup and save paths check for that.
            optionsManager = DXP.GlobalVars.Client?.GetClientAPI()?.GetOptionsManager();

            this.usePreload = usePreload;
            if (usePreload)
            {
                preloadedValues = LoadAllSettingsValues();
            }
        }
        
        public void AddNewSetting<T>(string settingName, T settingValue)
        {
            // Replaces any cached setting with this name. A new Setting defaults to isNewSetting
            // true, so this one will be saved.
            settings[settingName] = new Setting<T>(settingName, settingValue);
        }

        public ISetting FindCachedSetting(string settingName)
        {
            return settings.TryGetValue(settingName, out var result) ? result : null;
        }

        public ISetting FindExisitingOrCachedSetting<T>(string settingName, T defaultValue)
        {
            ISetting result = FindCachedSetting(settingName);
            if (result == null)
            {
                // A setting found in storage is returned but not cached here, unlike in
                // GetOrCreateSetting, so SaveSettings does not see it.
                result = FindExistingSetting(settingName, defaultValue);
            }
            return result;
        }

        public Setting<T> GetOrCreateSetting<T>(string settingName, T defaultValue)
        {
            // A cached setting of a different T casts to null here, so the lookup falls through to
            // storage and the new result replaces the cached one.
            var result = FindCachedSetting(settingName) as Setting<T>;

            if (result != null)
                return result;

            // Storage can yield a setting of another type than T; e.g. a "Boolean:" string read
            // for a string T gives Setting<bool>, the cast fails, and the default is used.
            result = FindExistingSetting(settingName, defaultValue) as Setting<T>;

            if (result != null)
            {
                settings[settingName] = result;

                return result;
            }

            // A new default setting has NeedsSaving set, so the next SaveSettings writes it.
            result = new Setting<T>(settingName, defaultValue);
            settings[settingName] = result;

            return result;
        }

        public void SaveSettings()
        {
            if (optionsManager == null)
                return;

            // The writer is created on the first save and reused for later saves.
            optionsWriter = optionsWriter ?? optionsManager.GetOptionsWriter(serverName);

            foreach (var setting in settings.Values)
            {
                if (setting.NeedsSaving)
                {
                    switch (setting.RegistryType)
                    {
                        case Microsoft.Win32.RegistryValueKind.Binary:
                            // Binary marks double settings and DWord marks int settings; the
                            // as-casts fall back to 0 if the stored object is not of that type.
                            optionsWriter.WriteDouble(componentName, setting.SettingName, (setting.SettingValue as double?) ?? 0);
                            break;
                        case Microsoft.Win32.RegistryValueKind.DWord:
                            optionsWriter.WriteInteger(componentName, setting.SettingName, (setting.SettingValue as int?) ?? 0);
                            break;
                        default:
                            // Bool and string settings are written with their type prefix, e.g.
                            // "Boolean:True".
                            optionsWriter.WriteString(componentName, setting.SettingName, setting.SettingValueStringForRegistry);
                            break;
                    }
                }
            }
        }

        private ISetting FindExistingSetting<T>(string settingName, T defaultValue)
        {
            // Any stored text without the Boolean prefix becomes a Setting<string>, with a String
            // prefix stripped if one is present.
            ISetting GetSettingFromStringValue(string str)
            {
                if (SettingNamingHelper.IsBoolParameter(str))
                {
                    // The decoded bool's ToString gives "True" or "False", which parses again.
                    // Text such as "Boolean:x" comes back undecoded, fails to parse, and yields
                    // null.
                    if (Boolean.TryParse(SettingNamingHelper.GetRegistryParameterValue(str).ToString(), out var result))
                    {
                        return new Setting<bool>(settingName, result, false);
                    }
                    return null;
                }
                return new Setting<string>(settingName, SettingNamingHelper.GetRegistryParameterValue(str).ToString(), false);
            }

            ISetting GetSettingFromDoubleValue(string str)
            {
                // "NaN" is matched in any letter case before the invariant-culture parse.
                if (str.Equals("NAN", StringComparison.OrdinalIgnoreCase))
                {
                    return new Setting<double>(settingName, double.NaN, false);
                }
                double result;
                if (Double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                {
                    return new Setting<double>(settingName, result, false);
                }
                return null;
            }

            ISetting GetSettingFromIntValue(string str)
            {
                int result;
                // NumberStyles.Float also accepts exponent forms, e.g. "1e3" parses as 1000.
                if (Int32.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                {
                    return new Setting<int>(settingName, result, false);
                }
                return null;
            }

            // do not crash if server doesn't has RT_ClientServerInterface service (we crash on Windows Server otherwise)
            if (optionsManager == null)
                return null;

            ISetting setting;

            if (usePreload)
            {
                // With preloading, a name that was absent when the snapshot was taken at
                // construction counts as missing, even if it has been written since.
                if (!preloadedValues.ContainsKey(settingName))
                    return null;

                // T, not the stored text, picks the parser: an int or double T is parsed as a
                // number, and anything else goes through prefix decoding.
                if (Type.GetTypeCode(typeof (T)) == TypeCode.Int32)
                {
                    setting = GetSettingFromIntValue(preloadedValues[settingName]);
                }
                else if (Type.GetTypeCode(typeof (T)) == TypeCode.Double)
                {
                    setting = GetSettingFromDoubleValue(preloadedValues[settingName]);
                }
                else
                {
                    setting = GetSettingFromStringValue(preloadedValues[settingName]);
                }
            }
            else
            {
                // The reader is created on the first read and shared with LoadAllSettingsValues.
                optionsReader = optionsReader ?? optionsManager.GetOptionsReader(serverName);

                if (!optionsReader.ValueExists(componentName, settingName))
                    return null;

                if (Type.GetTypeCode(typeof (T)) == TypeCode.Int32)
                {
                    var value = optionsReader.ReadInteger(componentName, settingName, (defaultValue as int?) ?? 0);
                    setting = new Setting<int>(settingName, value, false);
                }
                else if (Type.GetTypeCode(typeof (T)) == TypeCode.Double)
                {
                    var value = optionsReader.ReadDouble(componentName, settingName, (defaultValue as double?) ?? 0d);
                    setting = new Setting<double>(settingName, value, false);
                }
                else
                {
                    // defaultValue as string is null when T is not string, e.g. for bool settings.
                    setting = GetSettingFromStringValue(optionsReader.ReadString(componentName, settingName, defaultValue as string));
                }
            }
            return setting;
        }

        ISetting ISettingsManager.GetOrCreateSetting<T>(string settingName, T defaultValue)
        {
            // Returns the same cached Setting<T> as the public method.
            return GetOrCreateSetting(settingName, defaultValue);
        }

        private IDictionary<string, string> LoadAllSettingsValues()
        {
            var dictionary = new Dictionary<string, string>();
            
            // do not crash if server doesn't has RT_ClientServerInterface service (we crash on Windows Server otherwise)
            if (optionsManager == null)
                return dictionary;

            optionsReader = optionsReader ?? optionsManager.GetOptionsReader(serverName);

            var keyValues = optionsReader.ReadAllValues(componentName);

            // Each item is a "name=value" string. Splitting into at most two pieces keeps any '='
            // inside the value, e.g. "Path=a=b" stores Path as "a=b". Items without '=' are
            // skipped.
            for (var i = 0; i < keyValues.GetCount(); i++)
            {
                var keyValue = keyValues.GetItem(i);
                var parameters = keyValue.Split(new[] { '=' }, 2);
                if (parameters.Length == 2)
                {
                    var key = parameters[0];
                    var val = parameters[1];
                    // If a name repeats, the last value is kept.
                    dictionary[key] = val;
                }
            }

            return dictionary;
        }
    }
}
