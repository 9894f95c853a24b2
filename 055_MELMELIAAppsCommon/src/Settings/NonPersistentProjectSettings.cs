/*
 * In-memory project settings: each setting is serialized to an XElement and kept in a dictionary
 * under its key. Lookups fall back to an optional XDocument when the key is not in the dictionary.
 * Both write methods do nothing, so nothing is saved here; derived classes can override them and
 * use the protected document and dictionary.
 */
using System;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;

using MELMELIA.Collections;
using MELMELIA.Serialization;
using MELMELIA.Settings;
using MELMELIA.DI;
using MELMELIA.Controls.Settings;

namespace MELMELIA.AppsCommon.Settings
{
    [Lifetime(Lifetime.SingleInstance)]
    public class NonPersistentProjectSettings : IProjectSettings
    {
        protected XDocument m_document;

        public void AddSetting(IProjectSetting setting)
        {
            // An existing key is removed first, so a later setting replaces an earlier one. If the
            // new serialization is null, the key ends up absent instead of keeping the old value.
            if (m_settings.ContainsKey(setting.Key))
            {
                m_settings.Remove(setting.Key);
            }
            XElement element = setting.SerialiseSettings();
            if (element != null)
            {
                m_settings.Add(setting.Key, element);
            }
        }

        public void AddSettings(IProjectSettingsCollection settings)
        {
            // Each member goes through AddSetting, so when keys repeat the last one wins.
            settings.ForEach(s => AddSetting(s));
        }

        public virtual void WriteSettings()
        {
        }

        public virtual void WriteSettings(string settingsPath)
        {
            
        }

        public XElement GetSetting(string key)
        {
            if (m_settings.ContainsKey(key))
            {
                return m_settings[key];
            }

            // Without a document, only the dictionary is searched.
            if (m_document == null)
                return null;

            // Returns the first element at any depth whose name equals the key, in document order.
            return m_document.Descendants(key).FirstOrDefault();
        }

        public T DeserializeSetting<T>(string key)
        {
            XElement element = GetSetting(key);

            if (element != null)
            {
                // A new XmlSerializer is built on every call.
                var serializer = new XmlSerializer(typeof(T));
                try
                {
                    // Content that does not match T raises InvalidOperationException and gives
                    // default(T), which is null for a class such as CategorisationHistorySettings.
                    return (T)serializer.Deserialize(element.CreateReader());
                }
                catch (InvalidOperationException)
                {
                    // Bad data
                }
            }

            return default(T);
        }

        protected readonly Dictionary<string, XElement> m_settings = new Dictionary<string, XElement>();
    }
}
