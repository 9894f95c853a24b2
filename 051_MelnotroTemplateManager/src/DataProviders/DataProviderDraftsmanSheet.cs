/*
 * Declares the Draftsman sheet template provider: its extensions from Consts, its kind, and the
 * content type GUID that FillServerTemplateList passes to a raw search to list server templates.
 */
using TripleS.ViewModels.DataItems;
using Melnotro.TemplateManager.Common;
using Melnotro.TemplateManager.Forms.Properties;

namespace Melnotro.TemplateManager.DataProviders
{
    public class DataProviderDraftsmanSheet : DataProviderBase
    {
        protected override string[] FileTemplateExtensions { get { return Consts.FileTemplateExtensionsDraftsmanSheet; } }
        public override RT_Workspace.TTemplateKind Kind { get { return RT_Workspace.TTemplateKind.Draftsman_Sheet; } }        
        public override string ContentTypeGuid { get { return "BE8AD047-6E27-492B-A6D4-89F83F75E362"; } }

        protected override void FillServerTemplateList(bool forceRefresh, RT_CommonInterfaces.IInterfaces list)
        { 
            FillServerTemplateListFromRawSearch(ContentTypeGuid, Kind, forceRefresh, list);
        }
    }
}
