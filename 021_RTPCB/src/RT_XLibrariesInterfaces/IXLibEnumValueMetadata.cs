/*
 * Declares a COM interface, identified by the IID in its Guid attribute, through which one
 * enumeration value's metadata is read: its id object, name, value, source, localized display name
 * and description, display name as a plain string, and an ordering number.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_XLibrariesInterfaces
{
    [Guid("1FAEDAE1-CC11-4DB7-90FF-EADE154D2F38"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IXLibEnumValueMetadata : IXLibObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IXLibEnumValueId GetState_Id();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Name();

        [return: MarshalAs(UnmanagedType.Interface)]
        IXLibValue GetState_Value();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Source();

        [return: MarshalAs(UnmanagedType.Interface)]
        IXLibLString GetState_DisplayName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ActualDisplayName();

        [return: MarshalAs(UnmanagedType.Interface)]
        IXLibLString GetState_Description();

        /// <summary>
        /// A plain 32-bit int is blittable, so it needs no MarshalAs attribute.
        /// </summary>
        int GetState_DefaultOrdering();
    }
}
