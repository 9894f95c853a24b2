namespace Melnotro.ExtensibleLibraries
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Interface for entity provider implementations.
    /// </summary>
    public interface IEntityProvider
    {
        /// <summary>
        /// Enumerates all <see cref="IEntity"/> instances.
        /// </summary>
        IEnumerable<IEntity> GetAllEntities();

        /// <summary>
        /// Enumerates all <see cref="IEntity"/> instances of the specified type.
        /// </summary>
        /// <param name="typeId">
        /// GUID of the entity type.
        /// </param>
        IEnumerable<IEntity> GetEntitiesOfType(Guid typeId);

        /// <summary>
        ///  Gets the <see cref="IEntity"/> by id.
        /// </summary>
        /// <param name="entityId">
        /// GUID of the entity instance.
        /// </param>
        IEntity GetEntity(Guid entityId);

        /// <summary>
        /// Gets the <see cref="EntityReference"/> of the <see cref="IEntity"/> by id.
        /// </summary>
        /// <param name="entityId">
        /// GUID of the entity instance.
        /// </param>
        EntityReference? GetEntityReference(Guid entityId);
    }
}
