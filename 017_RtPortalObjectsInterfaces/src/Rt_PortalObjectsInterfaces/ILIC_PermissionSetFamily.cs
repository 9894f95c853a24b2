/*
 * Declares the COM contract for a permission-set family object, which carries only a family name
 * on top of the portal-object members. The interface derives from IUnknown, so the redeclared
 * shared members take slots 3 to 14, SetFamilyName is slot 15 and GetFamilyName is slot 16.
 * Reordering any of these breaks native clients bound to those positions.
 */
namespace Rt_PortalObjectsInterfaces
{
    [global::System.Runtime.InteropServices.ComVisible(true)]
    [global::System.Runtime.InteropServices.GuidAttribute("147D0219-0476-4957-ACA1-57EFE010E250")]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILIC_PermissionSetFamily : Rt_PortalObjectsInterfaces.IPRT_Object, Rt_PortalObjectsInterfaces.IPortalObject
    {
        /// <summary>
        /// These members repeat the base-interface members in the same order as the other portal
        /// interfaces. Interop lays out this vtable only from the members listed here, so without
        /// them SetFamilyName would fall to slot 3.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_PortalObjectsInterfaces.IPortalObject Replicate();
        
        void CopyTo([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_PortalObjectsInterfaces.IPortalObject argSerializable);
        
        System.IntPtr ObjectAddress();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetClassName();

        void SetLastModifiedDate(double argValue);
        
        void SetLastRefreshed(double argValue);
        
        void SetGUID([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetOwnerGUID([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        double GetLastModifiedDate();
        
        double GetLastRefreshed();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetGUID();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetOwnerGUID();

        /// <summary>
        /// The caller's side frees the incoming BSTR after the call, so a stored name must be
        /// copied. On return, the implementation allocates the BSTR and the marshaler frees it.
        /// </summary>
        void SetFamilyName([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetFamilyName();
    }
}
