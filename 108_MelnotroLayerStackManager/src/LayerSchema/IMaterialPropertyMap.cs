using System;
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.Adapters;
using Melnotro.Infrastructure;

namespace Melnotro.LayerStackManager.LayerSchema
{
    /// <summary>
    /// Defines a layer material property map.
    /// </summary>    
    public interface IMaterialPropertyMap
    {
        /// <summary>
        /// Gets or sets the material property name.
        /// </summary>
        String MaterialPropertyName { get; }

        /// <summary>
        /// Gets or sets the layer property name.
        /// </summary>
        String LayerPropertyName { get; }

        /// <summary>
        /// Gets if this item is NOT mapped.
        /// </summary>
        /// <remarks>In practice DoNotMap should simply be omitted from the serialized result.</remarks>
        Boolean DoNotMap { get; }
    }
}
