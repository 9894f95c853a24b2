/*
 * Describes a configured part source: its guid, name, type, active flag, Hrid and an optional
 * nested options record.
 */
using System.Runtime.Serialization;

namespace PartCatalog.Contracts.Data
{
    [DataContract(Namespace = "http://PartCatalog2.melnotro.com/")]
    public enum PartSourceType
    {
        /// <summary>
        /// Unknown is 0, so a PartSource whose type was never set reads as Unknown.
        /// </summary>
        [EnumMember] Unknown = 0,

        [EnumMember] Alnevio = 1,

        [EnumMember] Odbc = 2,

        [EnumMember] Internal = 3
    }

    [DataContract(Namespace = "http://PartCatalog2.melnotro.com/")]
    public class PartSource
    {
        [DataMember]
        public string Guid { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public PartSourceType PartSourceType { get; set; }

        [DataMember]
        public string Hrid { get; set; }

        /// <summary>
        /// Same type that GetPartSourceOptionsByPartSource returns on its own; null when not set.
        /// </summary>
        [DataMember]
        public PartSourceOptions Options { get; set; }
    }
}
