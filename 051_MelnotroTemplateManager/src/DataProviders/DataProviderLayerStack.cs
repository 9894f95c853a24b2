/*
 * Lists layer stack server templates from configuration items of type ltBSLayerStack rather than
 * through a content-type search. Invalidating the server cache clears the cached configuration
 * item list for that type.
 */
using Melnotro.TemplateManager.Common;

namespace Melnotro.TemplateManager.DataProviders
{
    public class DataProviderLayerStack : DataProviderBase
    {
        public override RT_Workspace.TTemplateKind Kind { get { return RT_Workspace.TTemplateKind.BSLayerStack; } }        
        public override string ContentTypeGuid { get { return "CF332978-0B52-4C68-96D3-C08953FA6EEE"; } }

        protected override void FillServerTemplateList(bool forceRefresh, RT_CommonInterfaces.IInterfaces list)
        { 
            FillServerTemplateListFromConfiguration(Rt_EDMS.TConfigItemType.ltBSLayerStack, RT_Workspace.TTemplateKind.BSLayerStack, forceRefresh, list);
        }
 
        protected override void InvalidateServerCache() 
        {
            InvalidateServerConfigurationItemList(Rt_EDMS.TConfigItemType.ltBSLayerStack);
        }
    }
}
