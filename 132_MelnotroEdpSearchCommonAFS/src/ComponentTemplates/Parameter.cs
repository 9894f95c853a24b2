/*
 * Parameter kind whose default value is a nested object, not a plain string.
 */
using Newtonsoft.Json;

namespace Melnotro.Edp.Search.Common.AFS.ComponentTemplates
{
    [JsonObject]
    public class Parameter : ParameterBase
    {
        [JsonProperty]
        public ParameterDefaultValue DefaultValue { get; set; }
    }
}
