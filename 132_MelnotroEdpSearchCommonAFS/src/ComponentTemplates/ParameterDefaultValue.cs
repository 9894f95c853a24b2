/*
 * Wraps a parameter's default as an object holding one string value.
 */
using Newtonsoft.Json;

namespace Melnotro.Edp.Search.Common.AFS.ComponentTemplates
{
    [JsonObject]
    public class ParameterDefaultValue
    {
        [JsonProperty]
        public string ParameterValue { get; set; }
    }
}
