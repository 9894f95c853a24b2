/*
 * Declares the COM contract for a license-usage object: a usage name and a default description
 * with four language variants, each written by its own Set call and read back by a matching Get
 * call. Native clients bind by vtable position because the interface derives from IUnknown.
 * IUnknown holds slots 0 to 2, the redeclared portal-object members hold 3 to 14, the six setters
 * hold 15 to 20 and the six getters hold 21 to 26, so each getter sits six slots after its setter.
 */
namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// Native code passes this GUID to QueryInterface as the interface ID. Changing it, or moving
    /// any member below, breaks clients compiled against the current layout.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(true)]
    [global::System.Runtime.InteropServices.GuidAttribute("4234C0AF-B20A-4E54-B2A3-115A3D93C7A1")]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILIC_LicenseUsage : Rt_PortalObjectsInterfaces.IPRT_Object, Rt_PortalObjectsInterfaces.IPortalObject
    {
        /// <summary>
        /// The base-interface members are declared again here because COM interop builds an
        /// IUnknown-based vtable only from the members listed on this interface. Without these
        /// copies, SetUsageName would drop from slot 15 into slot 3.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_PortalObjectsInterfaces.IPortalObject Replicate();
        
        void CopyTo([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_PortalObjectsInterfaces.IPortalObject argSerializable);
        
        /// <summary>
        /// IntPtr is 4 bytes in a 32-bit process and 8 bytes in a 64-bit one, so the native method
        /// must write a pointer-sized value. The signature does not fix what that address refers
        /// to.
        /// </summary>
        System.IntPtr ObjectAddress();
        
        /// <summary>
        /// By COM rules the callee allocates a returned BSTR and the marshaler frees it after
        /// copying it into a managed string. The implementation must therefore hand out a fresh
        /// BSTR that it does not free itself.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetClassName();

        /// <summary>
        /// The timestamps cross as raw 8-byte doubles with no conversion, so the caller and the
        /// implementation must agree on the encoding between them.
        /// </summary>
        void SetLastModifiedDate(double argValue);
        
        void SetLastRefreshed(double argValue);
        
        /// <summary>
        /// For a BSTR input, the caller's side allocates the string and frees it when the call
        /// returns. An implementation that keeps the value must copy it. A null managed string
        /// arrives as a null BSTR.
        /// </summary>
        void SetGUID([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetOwnerGUID([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        double GetLastModifiedDate();
        
        double GetLastRefreshed();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetGUID();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetOwnerGUID();

        /// <summary>
        /// All six setters come before all six getters. A new member belongs at the very end,
        /// because inserting one here would move every later getter up by one slot.
        /// </summary>
        void SetUsageName([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetDescription([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetDescription_French([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetDescription_German([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetDescription_SimplifiedChinese([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetDescription_Japanese([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetUsageName();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetDescription();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetDescription_French();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetDescription_German();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetDescription_SimplifiedChinese();
        
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetDescription_Japanese();
    }
}
