/*
 * Common JSON fields for Parameter, ModelLink and ComponentType: data type, name, description and
 * three flags. Being abstract, it is only instantiated through those subclasses.
 */
using Newtonsoft.Json;

namespace Melnotro.Edp.Search.Common.AFS.ComponentTemplates
{
    [JsonObject]
    public abstract class ParameterBase
    {
        [JsonProperty]
        public string DataType { get; set; }
        [JsonProperty]
        public bool IsRequired { get; set; }
        [JsonProperty]
        public bool IsReadOnly { get; set; }
        [JsonProperty]
        public bool IsHidden { get; set; }
        [JsonProperty]
        public string Name { get; set; }
        [JsonProperty]
        public string Description { get; set; }

    }
}
