/*
 * Holds one component template as read from JSON with Newtonsoft.Json. It carries identifiers, a
 * version, arrays of parameters, model links and component types, and a default folder. The four
 * JsonIgnore properties are neither read from nor written to JSON, so they stay null after
 * deserialization until code sets them.
 */
using Newtonsoft.Json;

namespace Melnotro.Edp.Search.Common.AFS.ComponentTemplates
{
    [JsonObject]
    public class ComponentTemplate
    {
        [JsonProperty]
        public string VaultGUID { get; set; }


        [JsonProperty]
        public string ItemGUID { get; set; }

        [JsonProperty]
        public string RevisionGUID { get; set; }

        [JsonProperty]
        public string Version { get; set; }

        [JsonProperty]
        public Parameter[] Parameters { get; set; }

        [JsonProperty]
        public ModelLink[] ModelLinks { get; set; }

        [JsonProperty]
        public ComponentType[] ComponentTypes { get; set; }

        [JsonProperty]
        public DefaultFolder DefaultFolder { get; set; }

        /// <summary>
        /// Not part of the JSON; filled in separately from the serialized fields.
        /// </summary>
        [JsonIgnore]
        public string Name { get; set; }

        [JsonIgnore]
        public string ComponentTypeGuid { get; set; }

        [JsonIgnore]
        public string ComponentTypeName { get; set; }

        [JsonIgnore]
        public string AluRevisionGuid { get; set; }

    }
}
