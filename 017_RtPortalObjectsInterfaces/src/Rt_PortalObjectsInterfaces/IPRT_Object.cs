/*
 * Defines the common COM contract that the record interfaces here build on: copying through
 * Replicate and CopyTo, identity through the class name, GUID and owner GUID, and two timestamps.
 * Derived interfaces repeat these twelve members at their start. They do this because a
 * COM-visible interface's vtable holds only the members that interface declares itself.
 */
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// Base class for all "Real" PortalObjects
    /// </summary>
    [ComVisible(true)]
    [Guid("7E6215A2-F7D0-414A-9066-892C41AC6F2C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPRT_Object : IPortalObject
    {
        #region Methods
        
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);
        
        nint ObjectAddress();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        
        /// <summary>
        /// Timestamps are plain doubles. The contract fixes no epoch or unit, so both sides must
        /// agree on how a date is encoded.
        /// </summary>
        void SetLastModifiedDate(double argValue);
        
        void SetLastRefreshed(double argValue);
        
        void SetGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetOwnerGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        double GetLastModifiedDate();
        
        double GetLastRefreshed();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGUID();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnerGUID();
        #endregion
    }
}
