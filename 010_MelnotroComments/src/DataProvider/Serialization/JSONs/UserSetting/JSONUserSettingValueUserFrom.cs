/*
 * Maps a JSON object with "id" and "userId" fields onto two string properties.
 */
using Newtonsoft.Json;

namespace Melnotro.Comments.DataProvider.Serialization.JSONs.UserSetting
{
    public class JSONUserSettingValueUserFrom
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("userId")]
        public string UserId { get; set; }
    }
}
