/*
 * Wire form of a type extension: its own id, the id of the type it extends, a metadata read-only
 * flag and the child property metadata it adds; a false flag and a null property list are omitted.
 */
namespace Melnotro.ExtensibleLibraries.Service
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://schemas.example/ns/Data/ExtensibleLibraries")]
    public class TypeExtensionMetadataDto
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public Guid ExtendedTypeId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool IsMetadataReadOnly { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public ChildPropertyMetadataCollection Properties { get; set; }
    }
}
