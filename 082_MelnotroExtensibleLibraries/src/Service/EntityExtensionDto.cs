/*
 * Wire form of an entity extension: its composite id, revision stamp, read-only flag and
 * serialized property values. Default revision values and a false IsReadOnly are left out of
 * serialized output.
 */
namespace Melnotro.ExtensibleLibraries.Service
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://schemas.example/ns/Data/ExtensibleLibraries")]
    public class EntityExtensionDto
    {
        [DataMember]
        public EntityExtensionId Id { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public Guid RevisionId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public DateTime RevisionDate { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool IsReadOnly { get; set; }

        [DataMember]
        public PropertyValueCollection Properties { get; set; }
    }
}
