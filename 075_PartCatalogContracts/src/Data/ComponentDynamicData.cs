/*
 * Data contract that pairs one component guid with a list of manufacturer parts; with no
 * constructor, the list is null unless it is set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PartCatalog.Contracts.Data
{
    [DataContract(Namespace = "http://PartCatalog2.melnotro.com/")]
    public class ComponentDynamicData
    {
        [DataMember]
        public string ComponentGuid { get; set; }

        [DataMember]
        public List<ManufacturerPart> ManufacturerParts { get; set; }
    }
}
