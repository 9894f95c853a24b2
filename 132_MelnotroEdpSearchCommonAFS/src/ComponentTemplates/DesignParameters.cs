/*
 * Component type and model link are two parameter kinds that add a plain string default value to
 * the ParameterBase fields.
 */
using Newtonsoft.Json;

namespace Melnotro.Edp.Search.Common.AFS.ComponentTemplates
{
  
    [JsonObject]
    public class ComponentType : ParameterBase
    {
        [JsonProperty]
        public string DefaultValue { get; set; }
    }

    [JsonObject]
    public class ModelLink : ParameterBase
    {
        [JsonProperty]
        public string DefaultValue { get; set; }
    }
}
