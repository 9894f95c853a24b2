/*
 * Data contract for one part parameter: name, value and unit, kept as separate strings with no
 * defaults.
 */
using System.Runtime.Serialization;

namespace PartCatalog.Contracts.Data
{
    [DataContract(Namespace = "http://PartCatalog2.melnotro.com/")]
    public class ParameterPart
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public string ParamUnit { get; set; }
    }
}
