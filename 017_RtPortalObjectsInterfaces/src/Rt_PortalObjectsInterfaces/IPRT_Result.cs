/*
 * Defines the COM contract for the outcome of a request: a success flag and a message string,
 * placed after the IPortalObject copy and identity members. IPRT_ResetPasswordResult builds on it
 * by repeating these eight members in the same order.
 */
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// Represents the Result of a Request
    /// </summary>
    [ComVisible(true)]
    [Guid("2E37DAE5-10DB-4A82-9A8E-6475397199F0")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPRT_Result : IPortalObject
    {
        #region Methods
        
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);
        
        nint ObjectAddress();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        
        void SetMessage([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        /// <summary>
        /// Success crosses as a single byte (I1), not the default VARIANT_BOOL, so native
        /// implementations must use a one-byte boolean.
        /// </summary>
        void SetSuccess([MarshalAs(UnmanagedType.I1)] bool argValue);
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();
        #endregion
    }
}
