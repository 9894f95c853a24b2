namespace Melnotro.ExtensibleLibraries
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Inteface for linked object provider implementations.
    /// </summary>
    public interface ILinkedObjectsProvider 
    {
        /// <summary>
        /// Provides the linked objects for the specified type.
        /// </summary>
        /// <param name="typeId">
        /// ID of the type to get the linked objects for.
        /// </param>
        IReadOnlyDictionary<string, object> GetLinkedObjectsForType(Guid typeId);

        /// <summary>
        /// Provides the linked objects for the specified property metadata ID and its container <see cref="ITypeMetadata"/>.
        /// </summary>
        /// <param name="propertyId">
        /// ID of the property metadata including its container <see cref="ITypeMetadata"/>.
        /// </param>
        IReadOnlyDictionary<string, object> GetLinkedObjectsForProperty(PropertyId propertyId);
    }
}
