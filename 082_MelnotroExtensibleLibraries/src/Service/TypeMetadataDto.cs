/*
 * Data contract carrying one type's metadata between service and clients. Several members skip
 * serialization when they hold their default value.
 */
namespace Melnotro.ExtensibleLibraries.Service
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://schemas.example/ns/Data/ExtensibleLibraries")]
    public class TypeMetadataDto
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public Guid BaseTypeId { get; set; }

        /// <summary>
        /// With EmitDefaultValue false, a false IsAbstract or a DefaultOrdering of 0 is left out of
        /// the message and comes back as the same default on the receiving side.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool IsAbstract { get; set; }

        [DataMember]
        public string TypeName { get; set; }

        [DataMember]
        public Melnotro.Infrastructure.Globalization.LString DisplayName { get; set; }

        [DataMember]
        public Melnotro.Infrastructure.Globalization.LString Description { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public int DefaultOrdering { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool IsMetadataReadOnly { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public PropertyNameCollection ShortDisplayNameProperties { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public PropertyNameCollection DisplayNameProperties { get; set; }

        /// <summary>
        /// A null Properties collection is not written at all, so a reader gets null, not an empty
        /// collection.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public ChildPropertyMetadataCollection Properties { get; set; }
    }
}
