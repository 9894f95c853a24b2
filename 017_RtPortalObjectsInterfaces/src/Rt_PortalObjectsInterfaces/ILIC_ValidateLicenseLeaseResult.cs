/*
 * Declares the COM contract for the result of a license-lease validation: a message and success
 * flag, three seat-related flags, two force-release strings and a serial number, each with its own
 * Set and Get call. Unlike the other interfaces here, it derives from IPRT_Result and repeats only
 * the four members from Replicate through GetClassName, so SetMessage lands in slot 7.
 */
namespace Rt_PortalObjectsInterfaces
{
    [global::System.Runtime.InteropServices.ComVisible(true)]
    [global::System.Runtime.InteropServices.GuidAttribute("56BC1B31-ABBE-4E21-9A7C-24E3B055A53E")]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILIC_ValidateLicenseLeaseResult : Rt_PortalObjectsInterfaces.IPRT_Result, Rt_PortalObjectsInterfaces.IPortalObject
    {
        /// <summary>
        /// Slots 3 to 6. Interop lays out an IUnknown-based vtable only from the members declared
        /// on this interface, so these copies keep the shared slots in place.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_PortalObjectsInterfaces.IPortalObject Replicate();
        
        void CopyTo([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_PortalObjectsInterfaces.IPortalObject argSerializable);
        
        System.IntPtr ObjectAddress();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetClassName();

        /// <summary>
        /// SetMessage and SetSuccess take slots 7 and 8, and their getters take 9 and 10, before
        /// the remaining members.
        /// </summary>
        void SetMessage([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        /// <summary>
        /// The bool crosses as I1, a single byte, so the native parameter must be a one-byte type
        /// rather than a four-byte BOOL.
        /// </summary>
        void SetSuccess([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetMessage();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetSuccess();
        
        /// <summary>
        /// The six getters from here to GetSerialNumber take slots 11 to 16, and their setters
        /// follow in the same order at 17 to 22, so each setter sits six slots after its getter.
        /// This is the reverse of SetMessage and GetMessage.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetSeatCountStillExceeded();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetForceReleaseSeat();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetRequireSeat();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetForceReleasedByName();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetForceReleasedComment();
        
        /// <summary>
        /// A C# long is always 64 bits, so the native side must use a 64-bit integer here and in
        /// SetSerialNumber. The 32-bit long of the Windows C compilers would not match.
        /// </summary>
        long GetSerialNumber();

        void SetSeatCountStillExceeded([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetForceReleaseSeat([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetRequireSeat([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// The caller's side frees the BSTR when the call returns, so an implementation that keeps
        /// the name or comment must store its own copy.
        /// </summary>
        void SetForceReleasedByName([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetForceReleasedComment([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetSerialNumber(long argValue);
    }
}
