/*
 * Declares the COM interface to a native list of capability strings. The list can be tested for
 * one, all or any entries, filled from a string or another list, pruned, and read back by index
 * together with an object per position. As an IUnknown-based interface its slots follow
 * declaration order, so members must keep this order to match the native object.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_Workspace
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("3F7481C9-F4D8-4703-ACD9-2005119B2365")]
    public interface ICapabilityList
    {
        void Remove([In, MarshalAs(UnmanagedType.BStr)] string argCapability);
        [return: MarshalAs(UnmanagedType.I1)]
        bool Contains([In, MarshalAs(UnmanagedType.BStr)] string argCapability);
        [return: MarshalAs(UnmanagedType.I1)]
        bool ContainsAll([In, MarshalAs(UnmanagedType.Interface)] ICapabilityList argCapabilityList);
        [return: MarshalAs(UnmanagedType.I1)]
        bool ContainsAny([In, MarshalAs(UnmanagedType.Interface)] ICapabilityList argCapabilityList);
        void FromString([In, MarshalAs(UnmanagedType.BStr)] string argString);
        void FromOther([In, MarshalAs(UnmanagedType.Interface)] ICapabilityList argList);
        void AddObject([In, MarshalAs(UnmanagedType.BStr)] string argString,
            [MarshalAs(UnmanagedType.Interface)] object argObject);

        void AddFromString([In, MarshalAs(UnmanagedType.BStr)] string argString);
        void AddFromOther([In, MarshalAs(UnmanagedType.Interface)] ICapabilityList argList);
        void RemoveOthers([In, MarshalAs(UnmanagedType.Interface)] ICapabilityList argList);
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsReadOnly();
        /// <summary>
        /// Index-based reads are used together with GetCount, and the object comes back as an
        /// untyped COM interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        object GetObject(int argi);
        int GetCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCapability(int argi);
        /// <summary>
        /// Because it is declared on the interface, calls to ToString on an ICapabilityList-typed
        /// reference bind to this native slot rather than to Object.ToString.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string ToString();
    }
}
