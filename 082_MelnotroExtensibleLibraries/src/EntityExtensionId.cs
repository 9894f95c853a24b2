/*
 * Value-type key pairing an entity id with a type extension id, serialized as a data contract,
 * with value equality so it can key dictionaries and be compared with == and !=.
 */
namespace Melnotro.ExtensibleLibraries
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://schemas.example/ns/Data/ExtensibleLibraries")]
    public struct EntityExtensionId
    {
        public EntityExtensionId(Guid entityId, Guid typeExtensionId)
            : this()
        {
            EntityId = entityId;
            TypeExtensionId = typeExtensionId;
        }

        [DataMember]
        public Guid EntityId { get; private set; }

        [DataMember]
        public Guid TypeExtensionId { get; private set; }

        public override string ToString()
        {
            return $"EntityId={EntityId}, TypeExtensionId={TypeExtensionId}";
        }

        public override bool Equals(object obj)
        {
            EntityExtensionId other;

            // Only another EntityExtensionId can be equal, and both Guids must match, so a
            // matching EntityId with a different TypeExtensionId gives false.
            if (obj is EntityExtensionId)
            {
                other = (EntityExtensionId) obj;
                if (EntityId.Equals(other.EntityId))
                    return TypeExtensionId.Equals(other.TypeExtensionId);
            }

            return false;
        }

        public override int GetHashCode()
        {
            // XOR of the two Guid hashes; equal ids give equal hashes, but swapping the two Guids
            // gives the same hash too, so Equals alone decides identity.
            return EntityId.GetHashCode() ^ TypeExtensionId.GetHashCode();
        }

        public static bool operator ==(EntityExtensionId left, EntityExtensionId right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(EntityExtensionId left, EntityExtensionId right)
        {
            return !(left == right);
        }
    }
}
