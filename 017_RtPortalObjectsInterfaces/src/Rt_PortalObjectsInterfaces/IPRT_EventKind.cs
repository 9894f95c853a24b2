/*
 * Declares the COM contract for an event kind, a category carrying a name and a description. Like
 * the other record interfaces, it redeclares the IPRT_Object members first so they take the
 * leading vtable slots. Its two string setters and two string getters follow. Because the
 * interface is IUnknown-based, clients bind by slot order and the fixed GUID, not by member name.
 */
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// EventKind object represents a kind of event
    /// </summary>
    [ComVisible(true)]
    [Guid("860A5210-9EA2-4A62-8AC7-49C10D44611D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPRT_EventKind : IPRT_Object, IPortalObject
    {
        #region Methods
        
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);
        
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
        /// The setters and getters form two blocks of two in matching order. Moving one of them
        /// renumbers the slots that clients compiled against this layout depend on.
        /// </summary>
        void SetEventKindName([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetDescription([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetEventKindName();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDescription();
        #endregion
    }
}
