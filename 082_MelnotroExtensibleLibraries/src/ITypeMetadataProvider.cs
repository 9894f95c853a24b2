namespace Melnotro.ExtensibleLibraries
{
    using System.Collections.Generic;
    using System;

    /// <summary>
    /// Interface for extensible library data sources providing the abstraction
    /// to access entity type meta data.
    /// </summary>
    public interface ITypeMetadataProvider
    {
        /// <summary>
        /// Enumerates the types which are derived from the specified base type and inherit its properties;
        /// does not search recursively within inherited types.
        /// </summary>
        /// <param name="baseTypeId">
        /// GUID of the base type.
        /// </param>
        IEnumerable<ITypeMetadata> GetInheritedTypes(Guid baseTypeId);

        /// <summary>
        /// Enumerates all types specified as derived from the provided base type. 
        /// </summary>
        /// <param name="baseTypeId">
        /// Guid of the base type.
        /// </param>
        IEnumerable<ITypeMetadata> GetDerivedTypes(Guid baseTypeId);

        /// <summary>
        /// Gets a specific type of the library.
        /// </summary>
        /// <param name="typeId">
        /// GUID of the entity type.
        /// </param>
        ITypeMetadata GetTypeMetadata(Guid typeId);

        /// <summary>
        /// Determines whether the specified type is derived from another type.
        /// </summary>
        /// <param name="typeIdToCheck">
        /// Type to to check if it is derived from other type.
        /// </param>
        /// <param name="requiredTypeId">
        /// The type to be checked to see if it was derived from <see paramref="typeIdToCheck" />.
        /// </param>
        bool IsTypeOfType(Guid typeIdToCheck, Guid requiredTypeId);
    }
}
