/*
 * Supplies the BOM-specific settings to the shared template provider. Local templates are matched
 * against the BOM extension set, server templates come from BOM template configuration items, and
 * a server cache invalidation drops that same item type's cached list.
 */
using Melnotro.TemplateManager.Common;
using Rt_EDMS;

namespace Melnotro.TemplateManager.DataProviders
{
    public class DataProviderBOM : DataProviderBase
    {
        protected override string[] FileTemplateExtensions { get { return Consts.FileTemplateExtensionsBOM; } }

        public override RT_Workspace.TTemplateKind Kind { get { return RT_Workspace.TTemplateKind.TK_BOMDocumentTemplate; } }
        public override string ContentTypeGuid { get { return "0502BBD3-F70C-4433-9350-5399DA61301F"; } }

        protected override void FillServerTemplateList(bool forceRefresh, RT_CommonInterfaces.IInterfaces list)
        {
            // Item type and template kind must stay paired: revisions found under BOM
            // configuration items are reported as BOM document templates.
            FillServerTemplateListFromConfiguration(TConfigItemType.ConfigItemType_BOMTemplate, RT_Workspace.TTemplateKind.TK_BOMDocumentTemplate, forceRefresh, list);
        }
        protected override void InvalidateServerCache()
        {
            InvalidateServerConfigurationItemList(TConfigItemType.ConfigItemType_BOMTemplate);
        }
    }
}
