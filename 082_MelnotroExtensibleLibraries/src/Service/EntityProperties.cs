namespace Melnotro.ExtensibleLibraries.Service
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Melnotro.Data.Dimensional;
    using Melnotro.Infrastructure.Globalization;

    /// <summary>
    /// Wire form of an entity. Defaults of the optional members are omitted, so readers must treat
    /// a missing element as empty GUID, minimum date or false.
    /// </summary>
    [DataContract(Namespace = "http://schemas.example/ns/Data/ExtensibleLibraries")]
    public class EntityDto
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public Guid TypeId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public Guid RevisionId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public DateTime RevisionDate { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool IsReadOnly { get; set; }

        [DataMember]
        public PropertyValueCollection Properties { get; set; }
    }

    /// <summary>
    /// Wire form of a property definition. Type is a string rather than a Type, and DefaultValue is
    /// a serialized value DTO.
    /// </summary>
    [DataContract(Namespace = "http://schemas.example/ns/Data/ExtensibleLibraries")]
    public class ChildPropertyMetadataDto
    {
        [DataMember(EmitDefaultValue = false)]
        public bool IsMetadataReadOnly { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public LString DisplayName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public LString Description { get; set; }

        /// <summary>
        /// A DefaultOrdering of 0 is not written and reads back as 0.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int DefaultOrdering { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool IsEnum { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public EnumValueCollection EnumValues { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool IsOptional { get; set; }

        /// <summary>
        /// Identifies whether this property value is a collection or a multi-set (depending on <see cref="IsSet"/>).
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool IsCollection { get; set; }

        /// <summary>
        /// Identifies whether this property value is a set (in the mathematical sense) or a multi-set.
        /// This value is only valid if <see cref="IsCollection"/> is set to <c>true</c>.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool IsSet { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool IsReadOnly { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool AllowFreeText { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public Guid? ExtensibleTypeId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public Dimension? Dimension { get; set; }

        /// <summary>
        /// If unspecified, or if this property has no dimension, the default
        /// dimension preferences of the active <see cref="IUnitsSystem"/> will be used instead.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public DimUnitPreferences DimUnitPreferences { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public DimValue? MinValue { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public DimValue? MaxValue { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public PropertyValueDto DefaultValue { get; set; }
    }

    /// <summary>
    /// A serialized property value. Name and Type are always written, while Value's text is
    /// interpreted through SerilizationMethod and Dimension.
    /// </summary>
    [DataContract(Namespace = "http://schemas.example/ns/Data/ExtensibleLibraries")]
    public class PropertyValueDto
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Type { get; set; }

        /// <summary>
        /// Identifies whether this property value is a collection or a multi-set (depending on <see cref="IsSet"/>).
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool IsCollection { get; set; }

        /// <summary>
        /// Identifies whether this property value is a set (in the mathematical sense) or a multi-set.
        /// This value is only valid if <see cref="IsCollection"/> is set to <c>true</c>.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool IsSet { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public PropertyValueSerializationMethod SerilizationMethod { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public Dimension? Dimension { get; set; }

        [DataMember]
        public string Value { get; set; }
    }

    /// <summary>
    /// Each element is serialized as "Property" in the contract namespace.
    /// </summary>
    [CollectionDataContract(Namespace = "http://schemas.example/ns/Data/ExtensibleLibraries", ItemName = "Property")]
    public class PropertyValueCollection : List<PropertyValueDto>
    {
        public PropertyValueCollection()
        {

        }

        public PropertyValueCollection(IEnumerable<PropertyValueDto> items) : base(items)
        {

        }
    }

    [CollectionDataContract(Namespace = "http://schemas.example/ns/Data/ExtensibleLibraries", ItemName = "Enum")]
    public class EnumValueCollection : List<EnumValueDto>
    {
        public EnumValueCollection()
        {

        }

        public EnumValueCollection(IEnumerable<EnumValueDto> items) : base(items)
        {

        }
    }

    [CollectionDataContract(Namespace = "http://schemas.example/ns/Data/ExtensibleLibraries", ItemName = "Property")]
    public class ChildPropertyMetadataCollection : List<ChildPropertyMetadataDto>
    {
        public ChildPropertyMetadataCollection()
        {

        }

        public ChildPropertyMetadataCollection(IEnumerable<ChildPropertyMetadataDto> items) : base(items)
        {

        }
    }

    /// <summary>
    /// The item name "Property" is shared with the other property collections, so the element names
    /// alone do not tell these lists apart.
    /// </summary>
    [CollectionDataContract(Namespace = "http://schemas.example/ns/Data/ExtensibleLibraries", ItemName = "Property")]
    public class PropertyNameCollection : List<string>
    {
        public PropertyNameCollection()
        {

        }

        public PropertyNameCollection(IEnumerable<string> items) : base(items)
        {

        }
    }
}
