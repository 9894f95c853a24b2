using System.Collections.Generic;
using Melnotro.ExtensibleLibraries;

namespace Melnotro.LayerStackManager.LayerSchema
{
    /// <summary>
    /// Represents a layer schema provider service.
    /// </summary>
    public interface ILayerSchemaProvider
    {
        /// <summary>
        /// Gets the layer type and properties sources.
        /// </summary>
        IEnumerable<ISourceDefinition> GetLayerSchemaSources();
    }
}
