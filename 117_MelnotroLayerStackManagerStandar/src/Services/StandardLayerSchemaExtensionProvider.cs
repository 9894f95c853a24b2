/*
 * Builds the standard layer schema extension by appending two embedded XML resources in turn, the
 * base extension first and the standard extension second.
 */
using Melnotro.Infrastructure.IO;
using Melnotro.LayerStackManager.LayerSchema;

namespace Melnotro.LayerStackManager.StandardStackup.Services
{
    internal class StandardLayerSchemaExtensionProvider : LayerSchemaExtensionProvider
    {
        #region Constructor

        public StandardLayerSchemaExtensionProvider()
        {
            // Both resources are addressed through BaseLayerSchemaTypes, so they must be embedded
            // under exactly these names.
            AppendFromXml(ResourceUriHelper.GetResourceStream(ResourceUriHelper.CreateAltPackResourceUri(typeof(BaseLayerSchemaTypes), "Melnotro.LayerStackManager.LayerSchema.Base.BaseLayerSchemaExtension.xml")));
            AppendFromXml(ResourceUriHelper.GetResourceStream(ResourceUriHelper.CreateAltPackResourceUri(typeof(BaseLayerSchemaTypes), "Melnotro.LayerStackManager.LayerSchema.Standard.StandardLayerSchemaExtension.xml")));
        }

        #endregion
    }
}
