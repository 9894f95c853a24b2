/*
 * Describes an extension of another type: a fixed id, a settable extended-type id that raises
 * change notification, and an observable collection of property metadata. The interface view
 * exposes those properties as read-only IPropertyDefinition entries keyed by PropertyId.
 */
using System;
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Data;
using Melnotro.Infrastructure.Extensions;
using Melnotro.LayerStackManager.LayerSchema;

namespace Melnotro.LayerStackManager.Implementation.DataSource
{
    public class TypeExtensionMetadata : ObservableObject, ITypeExtensionMetadata
    {
        private Guid extendedTypeId;

        public TypeExtensionMetadata(Guid id)
        {
            Id = id;
            // Each instance gets its own collection, which keeps a back-reference to this owner.
            Properties = new TypeExtensionPropertyCollection(this);
        }

        public Guid Id { get; }

        public Guid ExtendedTypeId
        {
            get => extendedTypeId;
            set => SetAndNotify(ref extendedTypeId, value);
        }

        public TypeExtensionPropertyCollection Properties { get; }

        IReadOnlyHashedCollection<PropertyId, IPropertyDefinition> ITypeExtensionMetadata.Properties => Properties.AsGeneralizedReadOnlyHashedCollection<PropertyId, PropertyMetadata, IPropertyDefinition>();
    }

    public class TypeExtensionPropertyCollection : ObservableHashedCollection<PropertyId, PropertyMetadata>
    {
        public TypeExtensionPropertyCollection(TypeExtensionMetadata typeExtension)
            : base(x => x.Id)
        {
            TypeExtension = typeExtension;
        }

        public TypeExtensionMetadata TypeExtension { get; }
    }
}
