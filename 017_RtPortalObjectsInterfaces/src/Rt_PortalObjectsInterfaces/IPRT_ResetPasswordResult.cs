/*
 * Extends the generic request result with an email address string. It redeclares all eight
 * IPRT_Result members first, in IPRT_Result's order, so the shared slots line up with the base
 * interface. The email setter and getter are added after them.
 */
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// The Result of a Request to Reset a Password, when a user has forgotten his password.
    /// </summary>
    [ComVisible(true)]
    [Guid("E6CB5705-AC6F-4323-B1B8-4989ECF7562D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPRT_ResetPasswordResult : IPRT_Result, IPortalObject
    {
        #region Methods
        
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);
        
        nint ObjectAddress();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        
        void SetMessage([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetSuccess([MarshalAs(UnmanagedType.I1)] bool argValue);
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();
        
        /// <summary>
        /// The email members come last. Appending any new members after them keeps the existing
        /// slot numbers unchanged.
        /// </summary>
        void SetEmailAddress([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetEmailAddress();
        #endregion
    }
}
