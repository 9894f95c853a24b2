/*
 * Loads the layer schema extensions from two XML resources addressed relative to
 * BaseLayerSchemaTypes, appending the base extension first and the PE extension second.
 */
using Melnotro.Infrastructure.IO;
using Melnotro.LayerStackManager.LayerSchema;


namespace Melnotro.LayerStackManager.PEStackup.Services
{
    internal class PELayerSchemaExtensionProvider : LayerSchemaExtensionProvider
    {
        #region Constructors
        /// <summary>
        /// All the work happens in the constructor, so each new instance reads both resources
        /// again.
        /// </summary>
        public PELayerSchemaExtensionProvider()
        {
            AppendFromXml(
                ResourceUriHelper.GetResourceStream(ResourceUriHelper.CreateAltPackResourceUri(typeof(BaseLayerSchemaTypes), "Melnotro.LayerStackManager.LayerSchema.Base.BaseLayerSchemaExtension.xml")));
            AppendFromXml(
                ResourceUriHelper.GetResourceStream(ResourceUriHelper.CreateAltPackResourceUri(typeof(BaseLayerSchemaTypes), "Melnotro.LayerStackManager.LayerSchema.PrintedElectronics.PELayerSchemaExtension.xml")));
        }
        #endregion
    }
}
