/*
 * Exposes a test instruction to COM with an instruction number, the GUID of its test, detail text
 * and an index, all as BSTR strings, after the shared portal-object members.
 */
namespace Rt_PortalObjectsInterfaces
{
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("863BCCDB-DDAE-40B5-81B8-128ACF0B2EAD")]
    public interface IEPM_TestInstruction : IPRT_Object, IPortalObject
    {
        /// <summary>
        /// The new redeclarations keep the inherited members in this interface's vtable, because
        /// COM interop does not include base-interface methods for a derived interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        new IPortalObject Replicate();

        new void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);

        new System.IntPtr ObjectAddress();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetClassName();

        new void SetLastModifiedDate(double argValue);

        new void SetLastRefreshed(double argValue);

        new void SetGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        new void SetOwnerGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        new double GetLastModifiedDate();

        new double GetLastRefreshed();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetOwnerGUID();

        /// <summary>
        /// Instruction number and index are both strings, so comparing them as text puts "10"
        /// before "9"; parse them before sorting.
        /// </summary>
        void SetInstructionNo([MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// The owning test is referenced by GUID text.
        /// </summary>
        void SetTestGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetDetail([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetIndex([MarshalAs(UnmanagedType.BStr)] string argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetInstructionNo();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTestGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDetail();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetIndex();
    }
}
