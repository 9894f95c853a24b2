/*
 * Declares the COM contract for a work session record. After the redeclared IPRT_Object members it
 * adds thirteen setters for session identifiers, station and operator, machine addresses and
 * names, software version and creation date, then thirteen getters in the same order. Every added
 * field is a BSTR except CreatedDate, which is a double. The interface is IUnknown-based with a
 * fixed GUID, so native clients bind by slot position.
 */
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// A work session with a client instance.
    /// </summary>
    [ComVisible(true)]
    [Guid("BD6B7CB2-9DC3-4830-A798-29AF87D89922")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPRT_Session : IPRT_Object, IPortalObject
    {
        #region Methods
        
        /// <summary>
        /// These twelve members repeat IPRT_Object in its order because a COM-visible interface's
        /// vtable lists only what it declares itself. Dropping them would shift every session
        /// member twelve slots earlier.
        /// </summary>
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
        
        void SetSessionName([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetSessionID([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetStationGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetOperatorGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetOperatorName([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        /// <summary>
        /// Hardware and network addresses are plain strings with no format set by the contract, so
        /// a MAC or IP address is stored as whatever text the caller passes.
        /// </summary>
        void SetAddress_HDD([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetAddress_MAC([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetAddress_IP([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetComputerName([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetComputerUserName([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetComputerDomainName([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetSoftwareVersion([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        /// <summary>
        /// CreatedDate is a double kept separate from the base LastModifiedDate and LastRefreshed,
        /// and no unit is fixed here.
        /// </summary>
        void SetCreatedDate(double argValue);
        
        /// <summary>
        /// The getters mirror the setters with thirteen each, so a field's getter sits thirteen
        /// slots after its setter. For example, GetSessionID follows SetSessionID by thirteen.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSessionName();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSessionID();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetStationGUID();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOperatorGUID();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOperatorName();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAddress_HDD();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAddress_MAC();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAddress_IP();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetComputerName();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetComputerUserName();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetComputerDomainName();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSoftwareVersion();
        
        double GetCreatedDate();
        #endregion
    }
}
