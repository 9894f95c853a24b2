/*
 * Supplies a fixed set of three layer-schema source definitions, base, standard and printed
 * electronics, each naming an XML resource embedded with BaseLayerSchemaTypes.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using Melnotro.Infrastructure.IO;

using Melnotro.ExtensibleLibraries;

using Melnotro.LayerStackManager.LayerSchema;

namespace Melnotro.LayerStackManager.Implementation
{
    [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "Just because")]
    internal class DefaultLayerSchemaProvider : ILayerSchemaProvider
    {
        private readonly ISourceDefinition[] sources = {
           new SourceDefinition("BaseLayerSchema", ResourceUriHelper.CreateAltPackResourceUri(typeof(BaseLayerSchemaTypes), "Melnotro.LayerStackManager.LayerSchema.Base.BaseLayerSchema.xml"), true),
           new SourceDefinition("StandardLayerSchema", ResourceUriHelper.CreateAltPackResourceUri(typeof(BaseLayerSchemaTypes), "Melnotro.LayerStackManager.LayerSchema.Standard.StandardLayerSchema.xml"), true),
           new SourceDefinition("PELayerSchema", ResourceUriHelper.CreateAltPackResourceUri(typeof(BaseLayerSchemaTypes), "Melnotro.LayerStackManager.LayerSchema.PrintedElectronics.PELayerSchema.xml"), true)
        };
        /// <summary>
        /// Returns the same array instance on every call; the sources are built once per provider
        /// when the field is initialised.
        /// </summary>
        public IEnumerable<ISourceDefinition> GetLayerSchemaSources()
        {
            return sources;
        }
    }
}
