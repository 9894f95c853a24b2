/*
 * Describes a configuration bound to one file over an IUnknown-based COM interface. The full file
 * name can be read or replaced and its parts read separately, while disk existence, loading and
 * saving each report their outcome as a boolean.
 */
using System;
using System.Runtime.InteropServices;

namespace ConfigurationManagementInterface
{
    [Guid("01A9C1E4-69C8-431A-A22E-C703416866EF")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IFileBasedConfiguration
    {
        /// <summary>
        /// Strings cross the boundary as BSTRs, which the marshaler converts to and from managed
        /// strings in both directions.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string Get_Name();

        [return: MarshalAs(UnmanagedType.BStr)]
        string Get_Extension();

        [return: MarshalAs(UnmanagedType.BStr)]
        string Get_Path();

        [return: MarshalAs(UnmanagedType.BStr)]
        string Get_FullFileName();

        void Set_FullFileName([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// I1 marshals the bool as a single byte rather than the default COM interop boolean form.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool ExistsOnDisk();

        [return: MarshalAs(UnmanagedType.I1)]
        bool LoadFromFile();

        [return: MarshalAs(UnmanagedType.I1)]
        bool SaveToFile();
    }
}
