/*
 * Value-type pointer to an entity by Guid with an optional display name, round-tripped through a
 * 'guid' or 'guid:name' string and converted by EntityReferenceTypeConverter. Equality and hashing
 * use only Id, so two references with different names compare equal.
 */
namespace Melnotro.ExtensibleLibraries
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://schemas.example/ns/Data/ExtensibleLibraries")]
    [TypeConverter(typeof (EntityReferenceTypeConverter))]
    public struct EntityReference
    {
        public static EntityReference ParseFromSerializationString(string s)
        {
            Guid id;
            string name = null;
            // Splits at the first colon only: for 'G:a:b' the id is G and the name is 'a:b'. Text
            // with no colon must be a bare Guid and yields a null name; a malformed Guid throws
            // from Guid.Parse.
            int colon = s.IndexOf(':');
            if (colon < 0)
            {
                id = Guid.Parse(s);
            }
            else
            {
                id = Guid.Parse(s.Remove(colon));
                name = s.Substring(colon + 1);
            }

            return new EntityReference(id, name);
        }

        public static bool TryParseFromSerializationString(string s, out EntityReference entityReference)
        {
            var retVal = true;

            Guid id = Guid.Empty;
            string name = null;
            int colon = s.IndexOf(':');
            if (colon < 0)
            {
                // Same split as ParseFromSerializationString, but a bad Guid gives false instead
                // of throwing; the out value is still built, holding Guid.Empty and any name text.
                retVal = retVal & Guid.TryParse(s, out id);
            }
            else
            {
                retVal = retVal & Guid.TryParse(s.Remove(colon), out id);
                name = s.Substring(colon + 1);
            }

            entityReference = new EntityReference(id, name);
            return retVal;
        }

        public EntityReference(Guid id, string name)
            : this()
        {
            Id = id;
            Name = name;
        }

        [DataMember]
        public Guid Id { get; private set; }

        [DataMember(EmitDefaultValue = false)]
        public string Name { get; private set; }

        public string ToSerializationString()
        {
            // A null or empty name writes only the Guid, so parsing the result back gives a null
            // name rather than an empty one.
            return !string.IsNullOrEmpty(Name) ? $"{Id}:{Name}" : $"{Id}";
        }

        public override string ToString()
        {
            return Name;
        }

        public override bool Equals(object obj)
        {
            EntityReference other;

            if (obj is EntityReference)
            {
                other = (EntityReference) obj;
                return Id.Equals(other.Id);
            }

            return false;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public static bool operator ==(EntityReference left, EntityReference right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(EntityReference left, EntityReference right)
        {
            return !(left == right);
        }
    }
}
