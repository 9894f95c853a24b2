/*
 * Holds a dock content's type name together with string key/value settings and converts both to
 * and from a single persist string of the form Type;key[]value;key[]value. The constructor splits
 * on ';', takes the first part as Type and hands each later part to AddSetting; ToPersistString
 * joins them back with the type first, followed by the settings in dictionary order. Keys and
 * values must not contain ';' or '[]', because both separators are split on without escaping.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Docking;
using MELMELIA.Reflection;

namespace MELMELIA.Controls
{
    public class DockContentSettings : IDockContentSettings
    {
        private Dictionary<string, string> m_dockContentSettings = new Dictionary<string, string>();

        /// <summary>
        /// Null or empty input leaves Type null with no settings. Example: "Pane;Width[]200;bad"
        /// gives Type "Pane" and Width=200, while "bad", having no "[]", is dropped by AddSetting.
        /// </summary>
        public DockContentSettings(string persistString)
        {
            if (string.IsNullOrEmpty(persistString))
            {
                return;
            }

            var parts = persistString.Split(';').ToList();

            if (parts.Count < 1)
            {
                return;
            }

            Type = parts[0];
            parts.RemoveAt(0);
            parts.ForEach(setting => AddSetting(setting));
        }

        public string Type { get; private set; }

        /// <summary>
        /// Type holds typeof(T).ToString(), the namespace-qualified name, and no settings are
        /// present.
        /// </summary>
        public static DockContentSettings Empty<T>() where T : IDockContent
        {
            var settings = new DockContentSettings(null) { Type = typeof(T).ToString() };
            return settings;
        }

        /// <summary>
        /// The run-time form of Empty&lt;T&gt;: throws ArgumentException when
        /// type.Implements&lt;IDockContent&gt;() is false.
        /// </summary>
        public static DockContentSettings Empty(Type type)
        {
            if (!type.Implements<IDockContent>())
            {
                throw new ArgumentException("type must implement from IDockContent");
            }
            var settings = new DockContentSettings(null) { Type = type.ToString() };
            return settings;
        }

        public bool TryGetValue(string key, out string value)
        {
            return m_dockContentSettings.TryGetValue(key, out value);
        }

        /// <summary>
        /// Adds a new key or overwrites an existing one, so each key appears at most once in the
        /// persist string.
        /// </summary>
        public void Set(string key, string value)
        {
            if (m_dockContentSettings.ContainsKey(key))
            {
                m_dockContentSettings[key] = value;
            }
            else
            {
                m_dockContentSettings.Add(key, value);
            }
        }

        /// <summary>
        /// string.Join writes a null Type as empty, so a settings object with no Type and A=1
        /// produces ";A[]1".
        /// </summary>
        public string ToPersistString()
        {
            var perstPart = from kvp in m_dockContentSettings
                            select string.Join("[]", kvp.Key, kvp.Value);

            perstPart = new[] { Type }.Concat(perstPart);

            return string.Join(";", perstPart.ToArray());
        }

        #region IEnumerable

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return m_dockContentSettings.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Splits on the two-character "[]"; a part with no separator, or with more than one,
        /// yields other than two pieces and is ignored, and a repeated key keeps its last value.
        /// Example: "a[]b[]c" gives three pieces and is skipped.
        /// </summary>
        private void AddSetting(string setting)
        {
            var parts = setting.Split(new[] { "[]" }, StringSplitOptions.None);
            if (parts.Length != 2)
            {
                return;
            }

            if (m_dockContentSettings.ContainsKey(parts[0]))
            {
                m_dockContentSettings[parts[0]] = parts[1];
            }
            else
            {
                m_dockContentSettings.Add(parts[0], parts[1]);
            }
        }
    }
}
