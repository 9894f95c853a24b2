/*
 * Declares the footprint template provider with PCB library file extensions, the footprint kind
 * and its content type GUID. It reports that getting server templates for editing is not
 * supported.
 */
using Melnotro.TemplateManager.Common;
using Melnotro.TemplateManager.DataInfo;
using Melnotro.Dxp.Classes;

namespace Melnotro.TemplateManager.DataProviders
{
    public class DataProviderFootprint : DataProviderBase
    {
        protected override string[] FileTemplateExtensions { get { return Consts.FileTemplateExtensionsPCBLibrary; } }
        public override RT_Workspace.TTemplateKind Kind { get { return RT_Workspace.TTemplateKind.Footprint; } }        
        public override string ContentTypeGuid { get { return "CB09A478-E317-11DF-B822-12313F0024A2"; } }
        public override bool IsSupportedGetServerTemplatesForEditing { get { return false; } }
    }
}
