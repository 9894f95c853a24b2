/*
 * Wire form of one enum choice: localized labels and ordering, plus the value as text together
 * with its type name, serialization method and optional dimension, which are needed to read it
 * back.
 */
namespace Melnotro.ExtensibleLibraries.Service
{
    using System.Runtime.Serialization;
    using Melnotro.Data.Dimensional;
    using Melnotro.Infrastructure.Globalization;

    [DataContract(Namespace = "http://schemas.example/ns/Data/ExtensibleLibraries")]
    public class EnumValueDto
    {
        [DataMember(EmitDefaultValue = false)]
        public LString DisplayName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public LString Description { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public int DefaultOrdering { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public PropertyValueSerializationMethod SerilizationMethod { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public Dimension? Dimension { get; set; }

        /// <summary>
        /// Holds the serialized text and is always emitted, even when null, unlike the optional
        /// members above.
        /// </summary>
        [DataMember]
        public string Value { get; set; }
    }
}
