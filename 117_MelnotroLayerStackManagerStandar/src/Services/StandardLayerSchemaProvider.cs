/*
 * Supplies the layer schema sources for standard stackups as a fixed pair of embedded XML
 * definitions, the base schema first and the standard schema second.
 */
using System.Collections.Generic;
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure.IO;
using Melnotro.LayerStackManager.LayerSchema;

namespace Melnotro.LayerStackManager.StandardStackup.Services
{
    internal class StandardLayerSchemaProvider : ILayerSchemaProvider
    {
        #region ILayerSchemaProvider members

        /// <summary>
        /// Returns the same array instance on every call; nothing is loaded here, only the source
        /// definitions are handed over.
        /// </summary>
        public IEnumerable<ISourceDefinition> GetLayerSchemaSources()
        {
            return sources;
        }

        #endregion

        #region Private fields

        /// <summary>
        /// Both definitions are addressed through BaseLayerSchemaTypes and built once per provider
        /// instance when the field initializer runs.
        /// </summary>
        private readonly ISourceDefinition[] sources = new ISourceDefinition[]
        {
            new SourceDefinition("BaseLayerSchema",
                ResourceUriHelper.CreateAltPackResourceUri(typeof(BaseLayerSchemaTypes), "Melnotro.LayerStackManager.LayerSchema.Base.BaseLayerSchema.xml"),
                true),
            new SourceDefinition("StandardLayerSchema",
                ResourceUriHelper.CreateAltPackResourceUri(typeof(BaseLayerSchemaTypes), "Melnotro.LayerStackManager.LayerSchema.Standard.StandardLayerSchema.xml"),
                true),
        };

        #endregion
    }
}
