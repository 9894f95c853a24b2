/*
 * Defines a COM name/value pair made of two BSTR strings. It derives from IPortalObject directly,
 * not from IPRT_Object, so it has no GUID, owner or timestamp members. Its vtable starts with the
 * four copy and identity members, followed by the name and value accessors.
 */
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// An easy to use Key/Value pair
    /// </summary>
    [ComVisible(true)]
    [Guid("292FC937-0C86-46F7-9441-3E987C116B76")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPRT_Parameter : IPortalObject
    {
        #region Methods
        
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);
        
        nint ObjectAddress();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        
        void SetName([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        /// <summary>
        /// Value is always a string. Numbers or dates must be formatted by whoever sets them and
        /// parsed by whoever reads them.
        /// </summary>
        void SetValue([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetName();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetValue();
        #endregion
    }
}
