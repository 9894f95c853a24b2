/*
 * Declares the COM contract for an event record, exposed to native callers through IUnknown under
 * a fixed interface ID. The twelve IPRT_Object members come first, in the base interface's order.
 * Six event-specific setters follow for the instance name, contact, event kind and session fields,
 * then six getters in the same order. Every added field crosses the boundary as a BSTR.
 */
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// Generic Event
    /// </summary>
    [ComVisible(true)]
    [Guid("A32EECD8-8F75-4708-9C70-DFA1A7EA5B5D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPRT_Event : IPRT_Object, IPortalObject
    {
        #region Methods
        
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);
        
        /// <summary>
        /// Returns a pointer-sized integer: 4 bytes in a 32-bit process and 8 in a 64-bit one, so
        /// native code must read it with the matching width.
        /// </summary>
        nint ObjectAddress();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        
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
        
        /// <summary>
        /// Event fields start after the twelve base slots. Each getter below sits six slots after
        /// its setter, so GetInstanceName follows SetInstanceName by six.
        /// </summary>
        void SetInstanceName([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetContactGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetEventKindGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetEventKindName([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetSessionHandle([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetSessionGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetInstanceName();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetContactGUID();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetEventKindGUID();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetEventKindName();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSessionHandle();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSessionGUID();
        #endregion
    }
}
