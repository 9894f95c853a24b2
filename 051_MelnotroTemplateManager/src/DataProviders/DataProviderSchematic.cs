using Melnotro.TemplateManager.Common;
using Melnotro.TemplateManager.DataProviders.Interfaces;

namespace Melnotro.TemplateManager.DataProviders
{
    using RT_CommonInterfaces;
    using RT_Workspace;
    using Rt_EDMS;
    using Consts = Melnotro.TemplateManager.Common.Consts;

    /// <summary>
    /// Data provider for 'Sch' kind templates.
    /// </summary>
    public class DataProviderSchematic : DataProviderBase
    {
        /// <summary>
        /// Gets the file template extensions.
        /// </summary>
        protected override string[] FileTemplateExtensions
        {
            get
            {
                // Supplies the file extensions the base class uses when it searches for local
                // schematic templates.
                return Consts.FileTemplateExtensionsSchematic;
            }
        }

        /// <summary>
        /// Gets the template kind.
        /// </summary>
        public override TTemplateKind Kind
        {
            get { return TTemplateKind.TT_Sheet_Schematic; }
        }

        /// <summary>
        /// Gets the GUID of the content type, whose templates the data provider shall list.
        /// </summary>
        public override string ContentTypeGuid
        {
            get
            {
                return "864DA83E-1A67-4025-B131-2693EB12AAC6"; // Guid of content type: AD Sheet File 
            }
        }

        /// <summary>
        /// Fills the server template list.
        /// </summary>
        /// <param name="forceRefresh">If true then the list will be refreshed.</param>
        /// <param name="list">List of server template info.</param>
        protected override void FillServerTemplateList(bool forceRefresh, IInterfaces list)
        {
            // Server schematic templates come straight from the configuration item list, with no
            // separate async step as the project provider has.
            FillServerTemplateListFromConfiguration(TConfigItemType.CI_SheetSchematic, TTemplateKind.TT_Sheet_Schematic, forceRefresh, list);
        }

        /// <summary>
        /// Invalidates server configuration item list cache.
        /// </summary>
        protected override void InvalidateServerCache()
        {
            // Only the schematic configuration cache is dropped, and the next fill reloads it.
            InvalidateServerConfigurationItemList(TConfigItemType.CI_SheetSchematic);
        }
    }
}
