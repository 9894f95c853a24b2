/*
 * A typed setting value that records whether it must be written back. It takes the registry value
 * kind and the string form from the type code of T: an int maps to DWord, a double to Binary, and
 * anything else to a string.
 */
using Microsoft.Win32;
using System;
using Melnotro.Controls.Wpf.Settings;
using Type = System.Type;

namespace Melnotro.Edp.UI.Settings
{
    public class Setting<T> : ISetting
    {
        private TypeCode ThisTypeCode => Type.GetTypeCode(typeof(T));

        public T TypedValue => (T) SettingValue;

        public string SettingValueStringForRegistry => SettingNamingHelper.GetStringForRegistry(ThisTypeCode, SettingValue);

        public bool NeedsSaving { get; private set; }

        public string SettingName { get; }


        private object settingValue;
        public object SettingValue
        {
            get { return settingValue; }
            set
            {
                // An equal value leaves NeedsSaving untouched. Both sides are cast to T, so the
                // assigned value must be a T.
                if (settingValue == null || !((T) settingValue).Equals((T) value))
                {
                    settingValue = value;
                    NeedsSaving = true;
                }
            }
        }

        public RegistryValueKind RegistryType
        {
            get
            {
                switch (ThisTypeCode)
                {
                    case TypeCode.Int32:
                        return RegistryValueKind.DWord;
                    case TypeCode.Double:
                        return RegistryValueKind.Binary;
                    default:
                        return RegistryValueKind.String;
                }
            }
        }

        public Setting(string settingName, T settingValue, bool isNewSetting = true)
        {
            SettingName = settingName;
            SettingValue = settingValue;
            // The setter above has just set NeedsSaving to true, so this line decides the final
            // flag: false for values read from storage.
            NeedsSaving = isNewSetting;
        }
    }
}
