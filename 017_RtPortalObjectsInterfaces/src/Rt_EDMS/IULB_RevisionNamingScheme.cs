/*
 * Declares the COM contract for a revision naming scheme record. The record is shareable and holds
 * audit fields, four permission flags, a separator string, a per-content-type switch, and two
 * indexed child lists: name levels and content-type links. Callers edit each list through count,
 * get-by-index, set, delete, add and clear methods, and can look up a link by a content type GUID
 * string. The interface is IUnknown-based, so native code binds to its methods by vtable slot, and
 * the order of the declarations below is part of the binary contract.
 */
namespace Rt_EDMS
{
    /// <summary>
    /// This GUID is the interface ID that QueryInterface matches. Changing it means existing COM
    /// clients and implementers no longer recognize this interface.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("ACCEAD26-44AB-40CB-8540-5351243DE515")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IULB_RevisionNamingScheme : IEDM_ShareableRecord
    {
        /// <summary>
        /// Members inherited from IEDM_ShareableRecord and its bases are redeclared with new so
        /// they take slots in this interface's own vtable, ahead of the members added for this
        /// type. An IUnknown-based interface does not pick up inherited methods on its own, so
        /// removing or reordering any of these shifts every later slot.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new IEDM_Object Replicate();
        new void CopyTo([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IEDM_Object argObject);
        /// <summary>
        /// The setters use in-only marshaling. Dates travel as plain double values, and names and
        /// GUIDs travel as BSTRs.
        /// </summary>
        new void SetLastModifiedDate([System.Runtime.InteropServices.InAttribute()] double argValue);
        new void SetLastModifiedByName([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        new void SetLastModifiedByGUID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        new void SetCreatedDate([System.Runtime.InteropServices.InAttribute()] double argValue);
        new void SetCreatedByName([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        new void SetCreatedByGUID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        new void SetGUID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        new void SetHRID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// These getters mirror the setters above, one field each, and return strings as BSTRs.
        /// </summary>
        new double GetLastModifiedDate();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        new string GetLastModifiedByName();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        new string GetLastModifiedByGUID();
        new double GetCreatedDate();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        new string GetCreatedByName();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        new string GetCreatedByGUID();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        new string GetGUID();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        new string GetHRID();
        /// <summary>
        /// The permission flags are marshaled as one-byte I1 values rather than the four-byte Win32
        /// BOOL default. The native side must use a single-byte boolean for these slots to line up.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetCanRead();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetCanUpdate();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetCanCreate();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetCanDelete();
        /// <summary>
        /// Each SetCan call writes the flag that the matching GetCan getter above reads back.
        /// </summary>
        void SetCanRead([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        void SetCanUpdate([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        void SetCanCreate([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        void SetCanDelete([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// The separator and the per-content-type switch have their setters here and their getters
        /// just below, so each field's pair is split across two groups of vtable slots.
        /// </summary>
        void SetItemRevisionSeparator([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetControlPerContentType([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetItemRevisionSeparator();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetControlPerContentType();
        /// <summary>
        /// GetLevelCount bounds the argIndex passed to GetLevel, SetLevel and DeleteLevel. AddLevel
        /// and DeleteLevel change that count, so a loop that adds or deletes must read the count
        /// again.
        /// </summary>
        int GetLevelCount();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IULB_RevisionNameLevel GetLevel(int argIndex);
        /// <summary>
        /// SetLevel puts the given level interface pointer at argIndex rather than copying fields
        /// into the existing entry.
        /// </summary>
        void SetLevel(int argIndex, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IULB_RevisionNameLevel argRecord);
        void DeleteLevel(int argIndex);
        void AddLevel([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IULB_RevisionNameLevel argRecord);
        void ClearLevels();
        /// <summary>
        /// Content-type links use the same count, get, set, delete, add and clear pattern as
        /// levels, but on a separate list with its own indexes.
        /// </summary>
        int GetContentTypeLinkCount();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IULB_ContentTypeLink GetContentTypeLink(int argIndex);
        void SetContentTypeLink(int argIndex, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IULB_ContentTypeLink argRecord);
        void DeleteContentTypeLink(int argIndex);
        void AddContentTypeLink([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IULB_ContentTypeLink argRecord);
        void ClearContentTypeLinks();
        /// <summary>
        /// Finds a link by content type GUID string instead of by index, so callers don't have to
        /// walk GetContentTypeLink themselves.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IULB_ContentTypeLink FindContentTypeLink([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argContentTypeGUID);
    }
}
