/*
 * Declares an IUnknown-based COM contract for an inventory entry. After the shared block in slots
 * 3 to 14, it sets and gets an auto name, a DItem revision GUID, an MItem GUID, next and current
 * location GUIDs, an expected-at-next double, an integer quantity, a note and owner GUIDs. Setters
 * fill slots 15 to 24 and getters 25 to 34, in the same order.
 */
namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// Because the interface is IUnknown-based, whatever IPRT_Object and IPortalObject declare
    /// contributes no slots here. The vtable is this body alone, counted from slot 3.
    /// </summary>
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [global::System.Runtime.InteropServices.Guid("8CFAA7B3-6650-498B-8D43-E3D523D5FBEB")]
    [global::System.Runtime.InteropServices.ComVisible(true)]
    public interface IULB_InventoryItem : IPRT_Object, IPortalObject
    {
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IPortalObject argSerializable);
        /// <summary>
        /// ObjectAddress is pointer-sized, so its width follows the process bitness.
        /// </summary>
        global::System.IntPtr ObjectAddress();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetClassName();
        void SetLastModifiedDate(double argValue);
        void SetLastRefreshed(double argValue);
        void SetGUID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetOwnerGUID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        double GetLastModifiedDate();
        double GetLastRefreshed();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetGUID();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetOwnerGUID();
        void SetAutoName([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetDItemRevisionGUID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetMItemGUID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// SetLocationGUID_Next and SetLocationGUID_Now, slots 18 and 19, share one signature, so
        /// swapping them compiles yet crosses the two locations for binary callers.
        /// </summary>
        void SetLocationGUID_Next([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetLocationGUID_Now([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// The expected-at-next value is a raw double that passes through with no marshaling
        /// conversion.
        /// </summary>
        void SetExpectedAtNext(double argValue);
        /// <summary>
        /// Quantity is a 32-bit signed int passed by value, so the signature admits values from
        /// -2147483648 to 2147483647, including zero and negatives.
        /// </summary>
        void SetQuantity(int argValue);
        /// <summary>
        /// The note is free text in one BSTR; a C# null goes out as a null BSTR.
        /// </summary>
        void SetNote([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetOwnedByGUID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetOwnerWorkspaceGUID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetAutoName();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetDItemRevisionGUID();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetMItemGUID();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetLocationGUID_Next();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetLocationGUID_Now();
        double GetExpectedAtNext();
        /// <summary>
        /// GetQuantity, slot 31, returns the int directly as the method result with no extra
        /// marshaling.
        /// </summary>
        int GetQuantity();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetNote();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetOwnedByGUID();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetOwnerWorkspaceGUID();
    }
}
