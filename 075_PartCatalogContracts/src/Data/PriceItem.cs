/*
 * Data contract for one price break of a supplier offer: a decimal Price at an int BreakQuantity,
 * each item with its own location and currency.
 */
using System.Runtime.Serialization;

namespace PartCatalog.Contracts.Data
{
    [DataContract(Namespace = "http://PartCatalog2.melnotro.com/")]
    public class PriceItem
    {
        [DataMember]
        public int BreakQuantity { get; set; }

        [DataMember]
        public decimal Price { get; set; }

        [DataMember]
        public string Location { get; set; }

        [DataMember]
        public string Currency { get; set; }
    }
}
