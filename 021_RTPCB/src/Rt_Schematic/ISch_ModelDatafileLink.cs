/*
 * Declares a COM interface for a model data-file link whose entity name, location and file kind
 * are each a BSTR with a getter and a setter. The library identifier and its kind have getters
 * only, so callers cannot change them through this interface.
 */
using System;
using System.Runtime.InteropServices;
using RT_Library;
using RT_Workspace;

namespace Rt_Schematic
{
    [ComVisible(true)]
    [Guid("FDBADFF2-C17E-45A3-9DA8-405C8F233CA1")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_ModelDatafileLink
    {
        void SetState_EntityName([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_Location([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_FileKind([MarshalAs(UnmanagedType.BStr)] string argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_EntityName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Location();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_FileKind();

        TLibIdentifierKind GetState_LibIdentifierKind();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LibraryIdentifier();
    }
}
