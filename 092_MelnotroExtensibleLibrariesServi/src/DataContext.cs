/*
 * Holds one library's in-memory contents: four keyed collections for type metadata, type
 * extensions, entities and entity extensions, plus the library's id and format version. The entity
 * and entity-extension methods stamp a new revision id and UTC date on each object they add or
 * update. The type and type-extension methods pass straight to their collections without stamping.
 */
using System;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Data;

namespace Melnotro.ExtensibleLibraries.Service
{
    internal class DataContext : ObservableObject
    {
        #region Backing store

        private Guid libraryId;
        private Version version;
        #endregion

        #region Constants

        /// <summary>
        /// Shared by every new context. System.Version is immutable, so handing out the same
        /// instance does not let one context change another's version.
        /// </summary>
        public static readonly Version CurrentVersion = new Version("1.1.0.0");

        #endregion

        #region Constructor

        /// <summary>
        /// Each new context gets a fresh random library id and the current format version. Both can
        /// be overwritten later through their setters.
        /// </summary>
        public DataContext()
        {
            LibraryId = Guid.NewGuid();
            Version = CurrentVersion;
        }

        #endregion

        #region Methods

        public void AddType(TypeMetadata type)
        {
            Types.Add(type);
        }

        public void UpdateType(TypeMetadata type)
        {
        }

        public void RemoveType(TypeMetadata type)
        {
            Types.Remove(type);
        }

        public void AddTypeExtension(TypeExtensionMetadata typeExtension)
        {
            TypeExtensions.Add(typeExtension);
        }

        public void UpdateTypeExtension(TypeExtensionMetadata typeExtension)
        {
        }

        public void RemoveTypeExtension(TypeExtensionMetadata typeExtension)
        {
            TypeExtensions.Remove(typeExtension);
        }

        public void AddEntity(Entity entity)
        {
            // The stamp is written before the add, so an entity added through this method is
            // already stamped when it enters the collection.
            entity.RevisionId = Guid.NewGuid();
            entity.RevisionDate = DateTime.UtcNow;
            Entities.Add(entity);
        }

        public void UpdateEntity(Entity entity)
        {
            // The collection is not touched here; only the passed object's revision id and date
            // are replaced.
            entity.RevisionId = Guid.NewGuid();
            entity.RevisionDate = DateTime.UtcNow;
        }

        public void RemoveEntity(Entity entity)
        {
            Entities.Remove(entity);
        }

        public void AddEntityExtension(EntityExtension entityExtension)
        {
            entityExtension.RevisionId = Guid.NewGuid();
            entityExtension.RevisionDate = DateTime.UtcNow;
            EntityExtensions.Add(entityExtension);
        }

        public void UpdateEntityExtension(EntityExtension entityExtension)
        {
            entityExtension.RevisionId = Guid.NewGuid();
            entityExtension.RevisionDate = DateTime.UtcNow;
        }

        public void RemoveEntityExtension(EntityExtension entityExtension)
        {
            EntityExtensions.Remove(entityExtension);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each collection is built with a key selector on the item's Id. TypeMetadata, type
        /// extensions and entities are keyed by Guid, and entity extensions by EntityExtensionId.
        /// </summary>
        public ObservableHashedCollection<Guid, TypeMetadata> Types { get; } = 
            new ObservableHashedCollection<Guid, TypeMetadata>(x => x.Id);

        public ObservableHashedCollection<Guid, TypeExtensionMetadata> TypeExtensions { get; } =
            new ObservableHashedCollection<Guid, TypeExtensionMetadata>(x => x.Id);

        public ObservableHashedCollection<Guid, Entity> Entities { get; } =
            new ObservableHashedCollection<Guid, Entity>(x => x.Id);

        public ObservableHashedCollection<EntityExtensionId, EntityExtension> EntityExtensions { get; } = 
            new ObservableHashedCollection<EntityExtensionId, EntityExtension>(x => x.Id);

        public Guid LibraryId
        {
            get { return libraryId; }
            set { SetAndNotify(ref libraryId, value); }
        }

        public Version Version
        {
            get { return version; }
            set { SetAndNotify(ref version, value); }
        }
        
        #endregion
    }
}
