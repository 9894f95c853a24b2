/*
 * Holds one entity loaded from a source: its identity, type link, revision data, property stores
 * and extensions. Display names are recomputed on every read from the current Type. Through
 * IEntity and IEntityDefinition, the entity exposes the name-keyed aggregated view instead of its
 * own property store. Callers therefore see extension values and defaults merged in, but only as
 * of the last AggregatedProperties.Update.
 */
using System;
using System.Collections.Generic;

using Melnotro.Infrastructure.Data;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Collections;

using Melnotro.ExtensibleLibraries.Service;



namespace Melnotro.ExtensibleLibraries.DataSource.Implementation
{
    using EntityExtensionCollection = ObservableHashedCollection<EntityExtensionId, EntityExtension>;



    internal class Entity : ObservableObject, IEntity, IEntityDefinition
    {
        private TypeMetadata type;
        private Guid typeId;
        private Guid revisionId;
        private DateTime revisionDate;
        private Boolean isReadOnly;

        public Entity(Guid id, String source)
        {
            Id = id;
            Source = source;
            Properties = new EntityPropertyCollection(this);
            // AggregatedProperties is built last; its constructor runs Update, which finds Type
            // still null and leaves both views empty until Update is called again.
            AggregatedProperties = new AggregatedEntityPropertyCollection(this);
        }



        public Guid Id { get; }
        public String Source { get; }
        /// <summary>
        /// A new reference is built on each read, capturing the short display name as computed at
        /// that moment.
        /// </summary>
        public EntityReference Reference => new EntityReference(Id, ShortDisplayName);
        public EntityExtensionCollection EntityExtensions { get; } = new EntityExtensionCollection(x => x.Id);
        internal Dictionary<String, Object> RawProperties { get; set; }

        public TypeMetadata Type
        {
            get => type;
            set => SetAndNotify(ref type, value);
        }

        /// <summary>
        /// TypeId is stored separately and is not derived from Type.
        /// </summary>
        public Guid TypeId
        {
            get => typeId;
            set => SetAndNotify(ref typeId, value);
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

        /// <summary>
        /// Each of these reads goes through the Extensions helpers with the current Type, so
        /// nothing is cached.
        /// </summary>
        public IEnumerable<Object> ShortDisplayNameParts => Extensions.GetShortDisplayNameParts(this, Type);
        public IEnumerable<Object> DisplayNameParts => Extensions.GetDisplayNameParts(this, Type);
        public String ShortDisplayName => Extensions.GetShortDisplayName(this, Type);
        public String DisplayName => Extensions.GetDisplayName(this, Type);

        ITypeMetadata IEntity.Type => Type;
        public EntityPropertyCollection Properties { get; }
        /// <summary>
        /// Both interface views return the name-keyed aggregated dictionary, not the entity's own
        /// Properties.
        /// </summary>
        IReadOnlyDictionary<String, Object> IEntityDefinition.Properties => AggregatedProperties.DefaultProperties;
        IReadOnlyDictionary<String, Object> IEntity.Properties => AggregatedProperties.DefaultProperties;
        public AggregatedEntityPropertyCollection AggregatedProperties { get; }
    }
}
