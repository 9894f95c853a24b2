/*
 * Declares the Draftsman document template provider: its extensions from Consts, its kind, and the
 * content type GUID that FillServerTemplateList passes to a raw search to list server templates.
 */
using TripleS.ViewModels.DataItems;
using Melnotro.TemplateManager.Common;
using Melnotro.TemplateManager.Forms.Properties;

namespace Melnotro.TemplateManager.DataProviders
{
    public class DataProviderDraftsmanDocument : DataProviderBase
    {
        protected override string[] FileTemplateExtensions { get { return Consts.FileTemplateExtensionsDraftsmanDocument; } }
        public override RT_Workspace.TTemplateKind Kind { get { return RT_Workspace.TTemplateKind.Draftsman_Document; } }        
        public override string ContentTypeGuid { get { return "AF3131C3-D4E7-446B-9AB4-E602454698AC"; } }

        protected override void FillServerTemplateList(bool forceRefresh, RT_CommonInterfaces.IInterfaces list)
        { 
            FillServerTemplateListFromRawSearch(ContentTypeGuid, Kind, forceRefresh, list);
        }
    }
}
