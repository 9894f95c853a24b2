/*
 * Describes a type extension: extra properties attached to an existing type, identified by its own
 * id and source. ExtendedType and ExtendedTypeId are separate settable fields. EntityExtensions
 * collects the per-entity records for this extension, keyed by EntityExtensionId.
 * AggregatedTypePropertyCollection places these properties ahead of the extended type's own.
 */
using System;

using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Data;

using Melnotro.ExtensibleLibraries.Service;



namespace Melnotro.ExtensibleLibraries.DataSource.Implementation
{
    using EntityExtensionCollection = ObservableHashedCollection<EntityExtensionId, EntityExtension>;



    internal class TypeExtensionMetadata : ObservableObject
    {
        private TypeMetadata extendedType;
        private Guid extendedTypeId;
        private Boolean isMetadataReadOnly;

        public TypeExtensionMetadata(Guid id, String source)
        {
            Id = id;
            Source = source;
            // The property collection is handed this instance at construction.
            Properties = new TypeExtensionPropertyCollection(this);
        }



        public Guid Id { get; }
        public String Source { get; }
        public EntityExtensionCollection EntityExtensions { get; } = new EntityExtensionCollection(x => x.Id);

        public TypeMetadata ExtendedType
        {
            get => extendedType;
            set => SetAndNotify(ref extendedType, value);
        }

        public Guid ExtendedTypeId
        {
            get => extendedTypeId;
            set => SetAndNotify(ref extendedTypeId, value);
        }

        public Boolean IsMetadataReadOnly
        {
            get => isMetadataReadOnly;
            set => SetAndNotify(ref isMetadataReadOnly, value);
        }

        public TypeExtensionPropertyCollection Properties { get; }
    }
}
