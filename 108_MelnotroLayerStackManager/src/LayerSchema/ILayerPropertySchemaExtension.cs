using System;
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Collections;
using static System.String;
using SystemUnits = Melnotro.Infrastructure.Units;

namespace Melnotro.LayerStackManager.LayerSchema
{
    /// <summary>
    /// Defines a layer property extension.
    /// </summary>    
    public interface ILayerPropertySchemaExtension
    {
        /// <summary>
        /// Gets the property id.
        /// </summary>
        PropertyId PropertyId { get; }

        /// <summary>
        /// Gets a value that indicates whether the layer property should be excluded when checking for symmetry of the layer stack.
        /// </summary>
        bool ExcludeFromStackSymmetry { get; }
    }
}
