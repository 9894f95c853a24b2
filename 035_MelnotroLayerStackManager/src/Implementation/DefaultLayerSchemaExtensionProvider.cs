/*
 * Loads layer-schema extension definitions from three XML resources embedded alongside
 * BaseLayerSchemaTypes. The constructor appends all three, so the provider is populated as soon as
 * it exists.
 */
using System.Diagnostics.CodeAnalysis;

using Melnotro.Infrastructure.IO;

using Melnotro.LayerStackManager.LayerSchema;

namespace Melnotro.LayerStackManager.Implementation
{
    [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "Just because")]
    internal class DefaultLayerSchemaExtensionProvider : LayerSchemaExtensionProvider
    {
        public DefaultLayerSchemaExtensionProvider()
        {
            // The resources are appended in the order base, standard, then printed electronics.
            // Each one is opened as a stream from a pack URI built against the
            // BaseLayerSchemaTypes assembly.
            AppendFromXml(
                ResourceUriHelper.GetResourceStream(
                    ResourceUriHelper.CreateAltPackResourceUri(
                        typeof(BaseLayerSchemaTypes), "Melnotro.LayerStackManager.LayerSchema.Base.BaseLayerSchemaExtension.xml"
                    )
                )
            );

            AppendFromXml(
                ResourceUriHelper.GetResourceStream(
                    ResourceUriHelper.CreateAltPackResourceUri(
                        typeof(BaseLayerSchemaTypes), "Melnotro.LayerStackManager.LayerSchema.Standard.StandardLayerSchemaExtension.xml"
                    )
                )
            );

            AppendFromXml(
                ResourceUriHelper.GetResourceStream(
                    ResourceUriHelper.CreateAltPackResourceUri(
                        typeof(BaseLayerSchemaTypes), "Melnotro.LayerStackManager.LayerSchema.PrintedElectronics.PELayerSchemaExtension.xml"
                    )
                )
            );
        }
    }
}
