/*
 * Data contract for one manufacturer part: its identity, description, category, lifecycle and
 * rank, plus nested lists of parameters, documents and supplier offers, which in turn hold prices
 * and stock.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PartCatalog.Contracts.Data
{
    [DataContract(Namespace = "http://PartCatalog2.melnotro.com/")]
    public class ManufacturerPart
    {
        /// <summary>
        /// Only three lists start empty here, and ManufacturerAliases and Packaging stay null until
        /// they are assigned. DataContractSerializer does not run this constructor, so after
        /// deserialization any list missing from the message is null, including these three.
        /// </summary>
        public ManufacturerPart()
        {
            SupplierParts = new List<SupplierPart>();
            Parameters = new List<ParameterPart>();
            SupportingDocuments = new List<string>();
        }

        [DataMember]
        public string PartId { get; set; }

        [DataMember]
        public string ManufacturerName { get; set; }

        [DataMember]
        public List<string> ManufacturerAliases { get; set; }

        [DataMember]
        public string Mpn { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Category { get; set; }

        [DataMember]
        public string ProductPhotoUrl { get; set; }

        [DataMember]
        public List<string> SupportingDocuments { get; set; }

        [DataMember]
        public List<ParameterPart> Parameters { get; set; }

        [DataMember]
        public List<SupplierPart> SupplierParts { get; set; }

        /// <summary>
        /// Nullable, so a missing lifecycle status can be told apart from id 0; LifeCycleStatusName
        /// travels alongside it.
        /// </summary>
        [DataMember]
        public int? LifeCycleStatusId { get; set; }

        [DataMember]
        public string LifeCycleStatusName { get; set; }

        [DataMember]
        public int? Rank { get; set; }

        [DataMember]
        public List<string> Packaging { get; set; }
    }
}
