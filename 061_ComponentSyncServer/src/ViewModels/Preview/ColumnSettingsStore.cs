/*
 * Keeps a width and a visible index for each view and field pair in memory. An entry is created
 * with defaults the first time a pair is read or written. All public getters and setters go
 * through GetOrCreateSettings, so the only state is the dictionary, which lasts as long as the
 * instance.
 */
using System.Collections.Generic;

namespace ComponentSync.Server.ViewModels.Preview
{
    public class ColumnSettingsStore
    {
        private const double DefaultWidth = 120.0;
        private const int DefaultVisibilityIndex = 0;

        public double GetWidth(string viewId, string fieldName)
        {
            return GetValue(viewId, fieldName, s => s.Width);
        }

        public void SetWidth(string viewId, string fieldName, double width)
        {
            SetValue(viewId, fieldName, s => s.Width = width);
        }

        public int GetVisibleIndex(string viewId, string fieldName)
        {
            return GetValue(viewId, fieldName, s => s.VisibleIndex);
        }

        public void SetVisibleIndex(string viewId, string fieldName, int visibleIndex)
        {
            SetValue(viewId, fieldName, s => s.VisibleIndex = visibleIndex);
        }

        private void SetValue(string viewId, string fieldName, System.Action<ColumnSettings> setter)
        {
            setter(GetOrCreateSettings(viewId, fieldName));
        }

        private T GetValue<T>(string viewId, string fieldName, System.Func<ColumnSettings, T> getter)
        {
            return getter(GetOrCreateSettings(viewId, fieldName));
        }

        /// <summary>
        /// The key is viewId followed directly by fieldName, with no separator, and a null part
        /// concatenates as an empty string. A read also adds an entry, so the getters grow the
        /// dictionary too.
        /// </summary>
        private ColumnSettings GetOrCreateSettings(string viewId, string fieldName)
        {
            var key = viewId + fieldName;

            if (!this.settingsMap.TryGetValue(key, out var settings))
            {
                settings = new ColumnSettings();
                this.settingsMap[key] = settings;
            }

            return settings;
        }

        private class ColumnSettings
        {
            public int VisibleIndex { get; set; }

            /// <summary>
            /// New entries start at DefaultWidth (120.0), and VisibleIndex starts at the int
            /// default of 0.
            /// </summary>
            public double Width { get; set; } = DefaultWidth;
        }

        private readonly Dictionary<string, ColumnSettings> settingsMap = new Dictionary<string, ColumnSettings>();
    }
}
