/*
 * Data contract that names one part by source guid, part id, MPN and manufacturer;
 * GetPartChoicesInfo takes one and GetMultiplePartChoicesInfo takes a list.
 */
using System.Runtime.Serialization;

namespace PartCatalog.Contracts.Data
{
    [DataContract(Namespace = "http://PartCatalog2.melnotro.com/")]
    public class PartIdentifier
    {
        [DataMember]
        public string PartSourceGuid { get; set; }

        [DataMember]
        public string PartId { get; set; }

        [DataMember]
        public string Mpn { get; set; }

        [DataMember]
        public string ManufacturerName { get; set; }
    }
}
