using System;
using System.ComponentModel.DataAnnotations;
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Collections;

namespace Melnotro.LayerStackManager.LayerSchema
{
    /// <summary>
    /// Defines type extension metadata.
    /// </summary>
    public interface ITypeExtensionMetadata
    {
        /// <summary>
        /// Gets the id of the extension.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Gets the id of the extended type.
        /// </summary>
        Guid ExtendedTypeId { get; }

        /// <summary>
        /// Gets the property definitions that define or override the values of properties defined in other sources.
        /// </summary>
        IReadOnlyHashedCollection<PropertyId, IPropertyDefinition> Properties { get; }
    }
}
