/*
 * Holds the per-entity data that a type extension adds. It is keyed by an EntityExtensionId built
 * from the entity id and the type extension id, and it keeps its own revision data, read-only flag
 * and property store. AggregatedEntityPropertyCollection reads extension-owned values from
 * Properties, finding this object through the extended entity's EntityExtensions collection.
 */
using System;
using System.Collections.Generic;

using Melnotro.Infrastructure.Data;

using Melnotro.ExtensibleLibraries.Service;



namespace Melnotro.ExtensibleLibraries.DataSource.Implementation
{
    internal class EntityExtension : ObservableObject
    {
        private Entity extendedEntity;
        private TypeExtensionMetadata typeExtension;
        private Guid revisionId;
        private DateTime revisionDate;
        private Boolean isReadOnly;

        public EntityExtension(EntityExtensionId id, String source)
        {
            Id = id;
            Source = source;
            // The property collection is handed this instance at construction.
            Properties = new EntityExtensionPropertyCollection(this);
        }



        public EntityExtensionId Id { get; }
        public String Source { get; }
        internal Dictionary<String, Object> RawProperties { get; set; }

        /// <summary>
        /// Setting ExtendedEntity does not add this extension to that entity's EntityExtensions;
        /// lookups for property values go through that collection.
        /// </summary>
        public Entity ExtendedEntity
        {
            get => extendedEntity;
            set => SetAndNotify(ref extendedEntity, value);
        }

        public TypeExtensionMetadata TypeExtension
        {
            get => typeExtension;
            set => SetAndNotify(ref typeExtension, value);
        }

        public Guid RevisionId
        {
            get => revisionId;
            set => SetAndNotify(ref revisionId, value);
        }

        public DateTime RevisionDate
        {
            get => revisionDate;
            set => SetAndNotify(ref revisionDate, value);
        }

        public Boolean IsReadOnly
        {
            get => isReadOnly;
            set => SetAndNotify(ref isReadOnly, value);
        }

        public EntityExtensionPropertyCollection Properties { get; }
    }
}
