/*
 * Declares a COM contract for a tree node built around one item revision. Each node holds its
 * revision, a vault GUID string, an indexed list of revision links and an indexed list of child
 * nodes of this same interface, so trees can nest to any depth. Each list follows the same
 * pattern: a count, then get, set, delete, add and clear. Replicate and CopyTo come from
 * IEDM_Object and are repeated here to keep their vtable slots first.
 */
using System.Runtime.InteropServices;

namespace Rt_EDMS
{
    [ComVisibleAttribute(true), GuidAttribute("57D66CBA-C3EA-43A5-8F6D-BEDB73CBDFFC"), InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IULB_ItemRevisionNode : IEDM_Object
    {
        /// <summary>
        /// Returns the base IEDM_Object type, so callers must query for IULB_ItemRevisionNode to
        /// use the node members on the copy.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_EDMS.IEDM_Object Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)] Rt_EDMS.IEDM_Object argObject);
        void SetItemRevision([In, MarshalAs(UnmanagedType.Interface)] Rt_EDMS.IULB_ItemRevision argValue);
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_EDMS.IULB_ItemRevision GetItemRevision();
        /// <summary>
        /// This count bounds the indices passed to GetItemRevisionLink, SetItemRevisionLink and
        /// DeleteItemRevisionLink. What happens outside that range is left to the implementation.
        /// </summary>
        int GetItemRevisionLinkCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_EDMS.IULB_ItemRevisionLink GetItemRevisionLink(int argIndex);
        void SetItemRevisionLink(int argIndex, [MarshalAs(UnmanagedType.Interface)] Rt_EDMS.IULB_ItemRevisionLink argRecord);
        void DeleteItemRevisionLink(int argIndex);
        void AddItemRevisionLink([MarshalAs(UnmanagedType.Interface)] Rt_EDMS.IULB_ItemRevisionLink argRecord);
        void ClearItemRevisionLinks();
        int GetNodeCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_EDMS.IULB_ItemRevisionNode GetNode(int argIndex);
        void SetNode(int argIndex, [MarshalAs(UnmanagedType.Interface)] Rt_EDMS.IULB_ItemRevisionNode argRecord);
        void DeleteNode(int argIndex);
        void AddNode([MarshalAs(UnmanagedType.Interface)] Rt_EDMS.IULB_ItemRevisionNode argRecord);
        void ClearNodes();
        /// <summary>
        /// The vault GUID is stored on the node separately from the revision set by
        /// SetItemRevision.
        /// </summary>
        void SetItemRevisionVaultGUID([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetItemRevisionVaultGUID();
    }
}
