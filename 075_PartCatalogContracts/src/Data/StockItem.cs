/*
 * Data contract for stock at one location; Quantity is decimal, unlike
 * SupplierPart.AvailableQuantity, which is int.
 */
using System.Runtime.Serialization;

namespace PartCatalog.Contracts.Data
{
    [DataContract(Namespace = "http://PartCatalog2.melnotro.com/")]
    public class StockItem
    {
        [DataMember]
        public string LocationName { get; set; }

        [DataMember]
        public decimal Quantity { get; set; }
    }
}
