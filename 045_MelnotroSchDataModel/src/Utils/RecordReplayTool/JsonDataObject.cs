/*
 * Holds an object's type, unique id, bounding corners and hash, and turns them into and back from
 * compact JSON with Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace Melnotro.Sch.DataModel.Utils.RecordReplayTool
{
    public class JsonDataObject
    {
        public int Type { get; set; }

        public string UniqueId { get; set; }

        public int LowX { get; set; }

        public int LowY { get; set; }

        public int HighX { get; set; }

        public int HighY { get; set; }

        public string Hash { get; set; }

        /// <summary>
        /// Properties missing from the JSON keep their defaults, 0 or null.
        /// </summary>
        public static JsonDataObject FromString(string data)
        {
            return JsonConvert.DeserializeObject<JsonDataObject>(data);
        }

        /// <summary>
        /// Formatting.None writes the JSON on one line with no indentation.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this, Formatting.None);
        }
    }
}
