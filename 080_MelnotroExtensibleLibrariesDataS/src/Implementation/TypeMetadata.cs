/*
 * Holds the metadata of one type: identity, naming and ordering data, its own and aggregated
 * properties, type extensions, derived types, entities and linked objects. Types form a tree
 * through BaseType and InheritedTypes; IsOfType walks up that tree and GetDerivedTypes walks down.
 * ITypeMetadata exposes inherited views, namely aggregated properties and display-name property
 * lists borrowed from the nearest type that defines any. ITypeDefinition exposes only what this
 * type itself declares.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Melnotro.Infrastructure.Data;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Globalization;

using Melnotro.ExtensibleLibraries.Service;



namespace Melnotro.ExtensibleLibraries.DataSource.Implementation
{
    using EntityCollection = ObservableHashedCollection<Guid, Entity>;
    using TypeExtensionMetadataCollection = ObservableHashedCollection<Guid, TypeExtensionMetadata>;
    using TypeMetadataCollection = ObservableHashedCollection<Guid, TypeMetadata>;
    using LinkedObjectCollection = ObservableDictionary<String, Object>;
    using NameCollection = ObservableList<String>;

    using SelfOrInheritedTypeMetadataCollection = IReadOnlyHashedCollection<Guid, ITypeMetadata>;
    using SelfOrInheritedPropertyCollection = IReadOnlyHashedCollection<PropertyId, IPropertyMetadata>;
    using SelfOrInheritedPropertyDefinitionCollection = IReadOnlyHashedCollection<String, IPropertyDefinition>;
    using SelfOrInheritedPropertyMetadataCollection = IReadOnlyHashedCollection<String, IPropertyMetadata>;



    internal class TypeMetadata : ObservableObject, ITypeMetadata, ITypeDefinition
    {
        private TypeMetadata baseType;
        private Guid baseTypeId;
        private Boolean isAbstract;
        private String typeName;
        private LString displayName;
        private LString description;
        private Int32 defaultOrdering;
        private Boolean isReadOnly;

        public TypeMetadata(Guid id, String source)
        {
            Id = id;
            Source = source;
            Properties = new TypePropertyCollection(this);
            // The aggregated collection starts empty, because its constructor does not run Update;
            // call Update once extensions and the base type are linked.
            AggregatedProperties = new AggregatedTypePropertyCollection(this);
        }



        public Guid Id { get; }
        public String Source { get; }
        public NameCollection ShortDisplayNameProperties { get; } = new NameCollection();
        public NameCollection DisplayNameProperties { get; } = new NameCollection();
        public TypeExtensionMetadataCollection TypeExtensions { get; } = new TypeExtensionMetadataCollection(x => x.Id);
        /// <summary>
        /// Holds direct subtypes only; GetDerivedTypes expands them recursively.
        /// </summary>
        public TypeMetadataCollection InheritedTypes { get; } = new TypeMetadataCollection(x => x.Id);
        public EntityCollection Entities { get; } = new EntityCollection(x => x.Id);
        /// <summary>
        /// Exposed read-only through ITypeMetadata.LinkedObjects.
        /// </summary>
        public LinkedObjectCollection LinkedObjects { get; } = new LinkedObjectCollection();

        public TypeMetadata BaseType
        {
            get => baseType;
            set => SetAndNotify(ref baseType, value);
        }

        public Guid BaseTypeId
        {
            get => baseTypeId;
            set => SetAndNotify(ref baseTypeId, value);
        }

        public Boolean IsAbstract
        {
            get => isAbstract;
            set => SetAndNotify(ref isAbstract, value);
        }

        public String TypeName
        {
            get => typeName;
            set => SetAndNotify(ref typeName, value);
        }

        public LString DisplayName
        {
            get => displayName;
            set => SetAndNotify(ref displayName, value);
        }

        public LString Description
        {
            get => description;
            set => SetAndNotify(ref description, value);
        }

        public Int32 DefaultOrdering
        {
            get => defaultOrdering;
            set => SetAndNotify(ref defaultOrdering, value);
        }

        public Boolean IsMetadataReadOnly
        {
            // IsMetadataReadOnly is backed by the field named isReadOnly.
            get => isReadOnly;
            set => SetAndNotify(ref isReadOnly, value);
        }

        /// <summary>
        /// Computed by the GetActualDisplayName extension and cast to String; ToString returns this
        /// value.
        /// </summary>
        public String ActualDisplayName => (String)this.GetActualDisplayName();
        public TypePropertyCollection Properties { get; }
        public AggregatedTypePropertyCollection AggregatedProperties { get; }



        public Boolean IsOfType(Guid typeId)
        {
            // Matches this type's own id or any ancestor's. When BaseType is linked the check
            // recurses into it; otherwise only the stored BaseTypeId is compared. Example: C's
            // BaseType is B, B's BaseType is null and its BaseTypeId is A; then C.IsOfType(A) is
            // true through B's BaseTypeId, but A's own ancestors are never reached.
            return Id.Equals(typeId) || (BaseType != null ? BaseType.IsOfType(typeId) : baseTypeId.Equals(typeId));
        }

        public IEnumerable<TypeMetadata> GetDerivedTypes()
        {
            // Lists direct subtypes first, then the descendants of each in turn, evaluated lazily.
            // Example: A has subtypes B and C, and B has D; the result is B, C, D. The walk
            // assumes InheritedTypes contains no cycle.
            return InheritedTypes.Concat(InheritedTypes.SelectMany(t => t.GetDerivedTypes()));
        }

        public override String ToString()
        {
            return ActualDisplayName;
        }





        private IEnumerable<string> GetSelfOrInheritedShortDisplayNameProperties()
        {
            // Uses this type's own list when it has entries or there is no base; otherwise it
            // borrows the nearest ancestor's list. Example: if C lists nothing and its base B
            // lists 'Name', C's ITypeMetadata.ShortDisplayNameProperties yields 'Name'.
            return ShortDisplayNameProperties.Count > 0 || BaseType == null ? ShortDisplayNameProperties : BaseType.GetSelfOrInheritedShortDisplayNameProperties();
        }

        IEnumerable<String> ITypeMetadata.ShortDisplayNameProperties => GetSelfOrInheritedShortDisplayNameProperties();

        private IEnumerable<string> GetSelfOrInheritedDisplayNameProperties()
        {
            // Same fallback rule, applied to the full display-name list.
            return DisplayNameProperties.Count > 0 || BaseType == null ? DisplayNameProperties : BaseType.GetSelfOrInheritedDisplayNameProperties();
        }

        IEnumerable<String> ITypeMetadata.DisplayNameProperties => GetSelfOrInheritedDisplayNameProperties();
        ITypeMetadata ITypeMetadata.BaseType => BaseType;
        SelfOrInheritedTypeMetadataCollection ITypeMetadata.InheritedTypes => InheritedTypes.AsGeneralizedReadOnlyHashedCollection<Guid, TypeMetadata, ITypeMetadata>();
        /// <summary>
        /// Here Properties means the aggregated set, including extensions and base types, keyed by
        /// PropertyId; DefaultProperties keys that set by bare name.
        /// </summary>
        SelfOrInheritedPropertyCollection ITypeMetadata.Properties => AggregatedProperties.AsGeneralizedReadOnlyHashedCollection<PropertyId, PropertyMetadata, IPropertyMetadata>();
        SelfOrInheritedPropertyMetadataCollection ITypeMetadata.DefaultProperties => AggregatedProperties.DefaultProperties.AsGeneralizedReadOnlyHashedCollection<String, PropertyMetadata, IPropertyMetadata>();
        IReadOnlyDictionary<String, Object> ITypeMetadata.LinkedObjects => LinkedObjects;
        /// <summary>
        /// ITypeDefinition returns this type's own display-name lists, with no base-type fallback.
        /// </summary>
        IEnumerable<String> ITypeDefinition.ShortDisplayNameProperties => ShortDisplayNameProperties;
        IEnumerable<String> ITypeDefinition.DisplayNameProperties => DisplayNameProperties;
        /// <summary>
        /// Only the properties this type declares itself, keyed by name.
        /// </summary>
        SelfOrInheritedPropertyDefinitionCollection ITypeDefinition.Properties => Properties.AsGeneralizedReadOnlyHashedCollection<String, PropertyMetadata, IPropertyDefinition>();
    }
}
