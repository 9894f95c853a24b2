/*
 * Data contract for one search result, tagged with the name and guid of a part source and carrying
 * its own IsSuccess flag and ErrorMessage; TotalNumber and Offset are long, while the request's
 * paging fields are int.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PartCatalog.Contracts.Data
{
    [DataContract(Namespace = "http://PartCatalog2.melnotro.com/")]
    public class PartSearchResponse
    {
        [DataMember]
        public string PartSourceName { get; set; }

        [DataMember]
        public string PartSourceGuid { get; set; }

        [DataMember]
        public long TotalNumber { get; set; }

        [DataMember]
        public long Offset { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }

        [DataMember]
        public bool IsSuccess { get; set; }

        [DataMember]
        public List<ManufacturerPart> ManufacturerParts { get; set; }
    }
}
