using Melnotro.TemplateManager.Common;
using Melnotro.TemplateManager.Common.Interfaces;
using RT_Workspace;

namespace Melnotro.TemplateManager.DataInfo
{
    /// <summary>
    /// Stores default template's info.
    /// </summary>
    public class DefaultTemplateInfo : IDefaultTemplateInfo
    {
        private TTemplateKind kind;
        private string docKind;
        private string path;
        private string itemGuid;

        /// <summary>
        /// Gets template kind.
        /// </summary>
        /// <returns>Template kind.</returns>
        public TTemplateKind Kind()
        {
            return kind;
        }

        /// <summary>
        /// Gets document kind.
        /// </summary>
        /// <returns>Document kind.</returns>
        public string DocKind()
        {
            return docKind;
        }

        /// <summary>
        /// Gets path.
        /// </summary>
        /// <returns>Path.</returns>
        public string Path()
        {
            return path;
        }

        /// <summary>
        /// Gets sub kind.
        /// </summary>
        /// <returns>Sub kind.</returns>
        public string SubKind()
        {
            // Only project templates have a sub kind, and for them it is the document kind, such
            // as a project type; every other kind returns empty.
            if (kind == TTemplateKind.TT_Project)
            {
                return docKind;
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets item GUID.
        /// </summary>
        /// <returns>Item GUID.</returns>
        public string ItemGuid()
        {
            return itemGuid;
        }

        /// <summary>
        /// Initializes a new instance of the DefaultTemplateInfo class.
        /// </summary>
        public DefaultTemplateInfo(TTemplateKind kind, string docKind, string path)
        {
            this.kind = kind;
            this.docKind = docKind;
            this.path = path;

            string vaultGuid;
            string itemGuid;
            // Only a vault item link yields an item GUID; for a plain file path ItemGuid stays
            // null.
            if (Utils.TryToParseVaultItemLink(path, out vaultGuid, out itemGuid))
            {
                this.itemGuid = itemGuid;
            }
        }
    }
}
