/*
 * Supplies the layer schema sources as a fixed pair of definitions: one for the base schema and
 * one for the PE schema, both XML resources addressed relative to BaseLayerSchemaTypes.
 */
using System.Collections.Generic;
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure.IO;
using Melnotro.LayerStackManager.LayerSchema;

namespace Melnotro.LayerStackManager.PEStackup.Services
{
    internal class PELayerSchemaProvider : ILayerSchemaProvider
    {
        #region Public Members

        /// <summary>
        /// Returns the same array instance on every call, with the base schema first and the PE
        /// schema second.
        /// </summary>
        public IEnumerable<ISourceDefinition> GetLayerSchemaSources()
        {
            return sources;
        }
        #endregion

        #region Private Members
        /// <summary>
        /// Built once per provider instance at field initialization; only the URIs are created
        /// here, and no resource is read.
        /// </summary>
        private readonly ISourceDefinition[] sources =
        {
            new SourceDefinition("BaseLayerSchema",
                ResourceUriHelper.CreateAltPackResourceUri(typeof(BaseLayerSchemaTypes), "Melnotro.LayerStackManager.LayerSchema.Base.BaseLayerSchema.xml"), true),
			new SourceDefinition("PELayerSchema",
                ResourceUriHelper.CreateAltPackResourceUri(typeof(BaseLayerSchemaTypes), "Melnotro.LayerStackManager.LayerSchema.PrintedElectronics.PELayerSchema.xml"), true)
		};
        #endregion
    }
}
