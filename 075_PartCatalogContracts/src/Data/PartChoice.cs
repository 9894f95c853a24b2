/*
 * Data contract that records a part chosen for a component. The choice is identified by its own
 * Guid and describes the part by source guid, part id, MPN, manufacturer and description; it can
 * be copied through ICloneable.
 */
using System;
using System.Runtime.Serialization;

namespace PartCatalog.Contracts.Data
{
    [DataContract(Namespace = "http://PartCatalog2.melnotro.com/")]
    public class PartChoice : ICloneable
    {
        [DataMember]
        public string Guid { get; set; }

        [DataMember]
        public string ComponentGuid { get; set; }

        [DataMember]
        public DateTime CreateDate { get; set; }

        [DataMember]
        public string PartSourceGuid { get; set; }

        [DataMember]
        public string PartId { get; set; }

        [DataMember]
        public string Mpn { get; set; }

        [DataMember]
        public string ManufacturerName { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public int Type { get; set; }

        [DataMember]
        public int? Rank { get; set; }

        /// <summary>
        /// Copies all ten properties into a new instance. Since they are strings or value types,
        /// changing the copy never touches the original. Returns object, so callers cast back to
        /// PartChoice.
        /// </summary>
        public object Clone()
        {
            return new PartChoice
            {
                Guid = Guid,
                ComponentGuid = ComponentGuid,
                CreateDate = CreateDate,
                PartSourceGuid = PartSourceGuid,
                PartId = PartId,
                Mpn = Mpn,
                ManufacturerName = ManufacturerName,
                Description = Description,
                Type = Type,
                Rank = Rank
            };
        }
    }
}
