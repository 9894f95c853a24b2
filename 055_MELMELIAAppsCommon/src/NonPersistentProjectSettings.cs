/*
 * Keeps serialised settings in memory, keyed by setting key. Lookups check that map first and then
 * the XML document in m_document, which this class never loads itself. AddSetting replaces any
 * earlier entry and stores only non-null elements. DeserializeSetting turns a looked-up element
 * back into an object with XmlSerializer. Both WriteSettings overloads are empty, so nothing
 * reaches disk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;

using MELMELIA.AppsCommon.Settings;
using MELMELIA.Collections;
using MELMELIA.Controls;

namespace MELMELIA.AppsCommon
{
    [Lifetime(Lifetime.Scope)]
    public class NonPersistentProjectSettings : IProjectSettings
    {
        protected Dictionary<string, XElement> m_settings;
        protected XDocument m_document;

        public NonPersistentProjectSettings()
        {
            m_settings = new Dictionary<string, XElement>();
        }

        public void AddSetting(IProjectSetting setting)
        {
            // The old entry is removed before serialising, so a setting whose SerialiseSettings
            // returns null clears its key instead of leaving a stale value.
            if (m_settings.ContainsKey(setting.Key))
            {
                m_settings.Remove(setting.Key);
            }

            var settingsElement = setting.SerialiseSettings();

            if (settingsElement != null)
            {
                m_settings.Add(setting.Key, settingsElement);
            }
        }

        public void AddSettings(IProjectSettingsCollection settings)
        {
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

            if (m_document == null)
            {
                return null;
            }

            // Descendants searches every depth of the loaded document and returns the first
            // element named after the key, or null.
            return m_document.Descendants(key).FirstOrDefault();
        }

        public T DeserializeSetting<T>(string key)
        {
            var serialisedSettings = GetSetting(key);

            if (serialisedSettings != null)
            {
                var serialiser = new XmlSerializer(typeof(T));

                try
                {
                    // Malformed or mismatched XML raises InvalidOperationException, which is
                    // swallowed, so the caller gets default(T) just as for a missing key.
                    return (T) serialiser.Deserialize(serialisedSettings.CreateReader());
                }
                catch (InvalidOperationException)
                {
                }
            }

            return default;
        }
    }
}
