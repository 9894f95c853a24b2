/*
 * Stores typed settings for one server as JSON strings in the host client's options store. Load
 * reads the stored string and deserializes it with Newtonsoft.Json, returning defaultValue only
 * when no string is stored. Save serializes the value and writes it under the same section and
 * key.
 */
using Melnotro.Edp.Search.Common.Interfaces;
using DXP;
using Newtonsoft.Json;
using RT_ClientServerInterface;

namespace Melnotro.Edp.Search.Common.X2.Options
{
    public class BaseOptionsManager : IBaseOptionsManager
    {
        private readonly IOptionsReader reader;
        private readonly IOptionsWriter writer;
        private const string OldSettingsPath = @"";

        /// <summary>
        /// The reader and the writer are both bound to serverName, so every section and key refers
        /// to that server's options.
        /// </summary>
        public BaseOptionsManager(string serverName)
        {
            var optionsManager = GlobalVars.Client.GetOptionsManager();
            reader = optionsManager.GetOptionsReader(serverName, OldSettingsPath);
            writer = optionsManager.GetOptionsWriter(serverName);
        }

        public T Load<T>(string section, string key, T defaultValue = default(T))
        {
            var json = reader.ReadString(section, key, null);
            // A stored value that is not valid JSON makes DeserializeObject throw. A stored JSON
            // null gives null for reference types rather than defaultValue.
            return json == null ? defaultValue : JsonConvert.DeserializeObject<T>(json);
        }

        public void Save<T>(string section, string key, T value)
        {
            var json = JsonConvert.SerializeObject(value);
            writer.WriteString(section, key, json);
        }

        public bool IsSettingExist(string section, string key)
        {
            return reader.ValueExists(section, key);
        }
    }
}
