using System;
using System.Collections.Generic;
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure.Collections;

namespace Melnotro.LayerStackManager.LayerSchema
{
    /// <summary>
    /// Represents a layer schema extension provider service.
    /// </summary>
    public interface ILayerSchemaExtensionProvider
    {
        /// <summary>
        /// Gets all the layer type extensions.
        /// </summary>
        /// <returns>A list of all layer type extensions.</returns>
        IEnumerable<ILayerTypeSchemaExtension> GetAllLayerTypeExtensions();

        /// <summary>
        /// Gets the layer type extension for the specified layer type.
        /// </summary>
        /// <param name="layerTypeId">The layer type id.</param>
        /// <returns>A layer type extension.</returns>
        ILayerTypeSchemaExtension GetLayerTypeExtension(Guid layerTypeId);

        /// <summary>
        /// Gets all the layer property extensions.
        /// </summary>
        /// <returns>A list of all layer property extensions.</returns>
        IEnumerable<ILayerPropertySchemaExtension> GetAllLayerTypePropertyExtensions();

        /// <summary>
        /// Gets the layer property extension for the specified layer property id.
        /// </summary>
        /// <param name="propertyId">The layer property id.</param>
        /// <returns>A layer property extension.</returns>
        ILayerPropertySchemaExtension GetLayerPropertyExtension(PropertyId propertyId);
    }
}
