/*
 * Value-type identifier of a property by owning type id, optional type extension id and name, with
 * value equality over all three parts for use as a key.
 */
namespace Melnotro.ExtensibleLibraries
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://schemas.example/ns/Data/ExtensibleLibraries")]
    public struct PropertyId
    {
        public PropertyId(Guid typeId, Guid? typeExtensionId, string name)
            : this()
        {
            TypeId = typeId;
            TypeExtensionId = typeExtensionId;
            Name = name;
        }

        [DataMember]
        public Guid TypeId { get; private set; }

        /// <summary>
        /// A null value is left out of serialized output, and ToString omits it.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public Guid? TypeExtensionId { get; private set; }

        [DataMember]
        public string Name { get; private set; }

        public override string ToString()
        {
            return TypeExtensionId != null
                ? $"TypeId={TypeId}, TypeExtensionId={TypeExtensionId}, PropertyName={Name}"
                : $"TypeId={TypeId}, PropertyName={Name}";
        }

        public override bool Equals(object obj)
        {
            PropertyId other;

            if (obj is PropertyId)
            {
                other = (PropertyId) obj;
                // All three parts must match; two null TypeExtensionIds count as equal, and Name
                // goes through the static object.Equals, so a null name equals only another null
                // name.
                if (TypeId.Equals(other.TypeId))
                    if (TypeExtensionId.Equals(other.TypeExtensionId))
                        if (Equals(Name, other.Name))
                            return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            // A null Guid? hashes to 0 and a null Name counts as 0, so hashing does not throw on
            // missing parts.
            return TypeId.GetHashCode() ^ TypeExtensionId.GetHashCode() ^ (Name?.GetHashCode() ?? 0);
        }

        public static bool operator ==(PropertyId left, PropertyId right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(PropertyId left, PropertyId right)
        {
            return !(left == right);
        }
    }
}
