using System;
using System.Collections.Generic;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Collections;
using SystemUnits = Melnotro.Infrastructure.Units;

namespace Melnotro.LayerStackManager.LayerSchema
{
    /// <summary>
    /// Defines a layer type schema extension.
    /// </summary>    
    public interface ILayerTypeSchemaExtension
    {
        /// <summary>
        /// Gets the layer type id of the extended layer type.
        /// </summary>
        Guid LayerTypeId { get; }

        /// <summary>
        /// Gets or sets the list of group names which this layer is a member of.
        /// </summary>
        IEnumerable<string> Groups { get; }

        /// <summary>
        /// Gets or sets the material reference property name.
        /// </summary>
        string MaterialRefPropertyName { get; }

        /// <summary>
        /// Gets or sets the layer type material property maps.
        /// </summary>
        IReadOnlyHashedCollection<string, IMaterialPropertyMap> MaterialPropertyMaps { get; }
    }
}
