/*
 * JSON shape for a template's default folder: a folder GUID and a flag allowing override.
 */
using Newtonsoft.Json;

namespace Melnotro.Edp.Search.Common.AFS.ComponentTemplates
{
    [JsonObject]
    public class DefaultFolder
    {
        [JsonProperty]
        public bool AllowOverride { get; set; }
        [JsonProperty]
        public string DefaultFolderGUID { get; set; }
    }
}
