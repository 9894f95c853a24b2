/*
 * Holds project settings that can be added one at a time or as collections, read back as XML or
 * deserialised by key, and written out.
 */
using System.Xml.Linq;
using MELMELIA.AppsCommon.Settings;
using MELMELIA.Controls;

namespace MELMELIA.AppsCommon
{
    public interface IProjectSettings
    {
        void AddSetting(IProjectSetting setting);

        void AddSettings(IProjectSettingsCollection settings);

        XElement GetSetting(string key);

        T DeserializeSetting<T>(string key);

        void WriteSettings();

        void WriteSettings(string settingsPath);
    }
}
