/*
 * Declares an IUnknown-based COM contract for a life-cycle action. After the shared block in slots
 * 3 to 14, it sets and gets an action name, an index, an owner GUID, the phase GUIDs after and
 * before the action, and a public flag. Setters fill slots 15 to 20 and getters 21 to 26, in the
 * same order. The public flag crosses as a single byte.
 */
namespace Rt_PortalObjectsInterfaces
{
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [global::System.Runtime.InteropServices.Guid("7FC677FB-F6AE-4A70-BBED-6E8B695D5264")]
    [global::System.Runtime.InteropServices.ComVisible(true)]
    public interface IULB_LifeCycleAction : IPRT_Object, IPortalObject
    {
        /// <summary>
        /// Replicate yields an IPortalObject; casting it to IULB_LifeCycleAction issues a
        /// QueryInterface for this IID.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IPortalObject argSerializable);
        global::System.IntPtr ObjectAddress();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetClassName();
        void SetLastModifiedDate(double argValue);
        void SetLastRefreshed(double argValue);
        void SetGUID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetOwnerGUID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        double GetLastModifiedDate();
        double GetLastRefreshed();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetGUID();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetOwnerGUID();
        void SetActionName([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// The index crosses as a BSTR, not a number, so a caller holding an integer must format it
        /// itself, and GetIndex hands back text.
        /// </summary>
        void SetIndex([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetOwnedByGUID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// SetPhaseAfterGUID comes before SetPhaseBeforeGUID, in slots 18 and 19. With identical
        /// signatures, swapping them compiles but crosses the two phases for binary callers.
        /// </summary>
        void SetPhaseAfterGUID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetPhaseBeforeGUID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// I1 sends true as 1 and false as 0 in one byte at slot 20, not as a VARIANT_BOOL.
        /// </summary>
        void SetIsPublic([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetActionName();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetIndex();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetOwnedByGUID();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetPhaseAfterGUID();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetPhaseBeforeGUID();
        /// <summary>
        /// GetIsPublic, in slot 26, the last slot, reads any nonzero byte as true.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetIsPublic();
    }
}
