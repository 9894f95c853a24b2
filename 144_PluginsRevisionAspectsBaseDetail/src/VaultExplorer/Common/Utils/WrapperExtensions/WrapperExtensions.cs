using System.Collections.Generic;
using VaultExplorer.Common.Classes;

namespace VaultExplorer.Common.Utils.WrapperExtensions
{
    /// <summary>The entries of the vault's results, and the names of unmanaged BOM rows.</summary>
    public static class WrapperExtensions
    {
        public static IEnumerable<IULB_DataFolder> AsEnumerable(this IULB_DataFoldersResult result) => result?.GetDataFolders().AsEnumerable<IULB_DataFolder>() ?? new IULB_DataFolder[0];

        public static IEnumerable<IULB_ItemLink> AsEnumerable(this IULB_ItemLinksResult result) => result?.GetItemLinks().AsEnumerable<IULB_ItemLink>() ?? new IULB_ItemLink[0];

        public static IEnumerable<Rt_EDMS.IULB_ItemRevisionNode> AsEnumerable(this IULB_ItemRevisionNodesResult result) => result?.GetItemRevisionNodes().AsEnumerable<Rt_EDMS.IULB_ItemRevisionNode>() ?? new Rt_EDMS.IULB_ItemRevisionNode[0];

        public static IEnumerable<IULB_ItemRevision> AsEnumerableRevisions(this IULB_ItemsResult result) => global::DXP.IEDMS_VaultHelper.AsEnumerableRevisions(result);

        /// <summary>
        /// The name an unmanaged BOM row shows in the item revision column: its library reference,
        /// else its design item ID, else its comment.
        /// </summary>
        public static string PrepareUnmanagedRevisionName(this Melnotro.SystemBOM.BomItem bomItem)
        {
            if (!string.IsNullOrWhiteSpace(bomItem.LibRef))
            {
                return bomItem.LibRef;
            }
            return !string.IsNullOrWhiteSpace(bomItem.DesignItemId) ? bomItem.DesignItemId : bomItem.Comment;
        }
    }
}
