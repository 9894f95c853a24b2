/*
 * Describes one model attached to a library component. It gives identity, path and kind strings,
 * VFS state with an export-to-file call, parameters, a default flag, description and location.
 */
using System;
using System.Runtime.InteropServices;
using RT_Library;

namespace RT_IntegratedLibrary
{
    [Guid("612E7871-7758-49B5-AC9A-3DD2544A1A6D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface ILibraryModelData
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        String GUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        String Name();
        [return: MarshalAs(UnmanagedType.BStr)]
        String FilePath();
        /// <summary>
        /// Kind is a BSTR string here, while ILibraryData.Kind returns the TLibraryType enum.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        String Kind();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean IsVFSFile();
        /// <summary>
        /// Takes a destination path as BSTR and reports the outcome as a one-byte boolean.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean ExportVFSDataToFile([In] [MarshalAs(UnmanagedType.BStr)] String argFilePath);
        [return: MarshalAs(UnmanagedType.BStr)]
        String Parameters();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean IsDefault();
        [return: MarshalAs(UnmanagedType.BStr)]
        String DisplayFilePath();
        [return: MarshalAs(UnmanagedType.BStr)]
        String Description();
        [return: MarshalAs(UnmanagedType.BStr)]
        String Location();
        /// <summary>
        /// Uses the same TLibIdentifierKind enum as ILibraryComponent.Get_LibIdentifierKind.
        /// </summary>
        TLibIdentifierKind LocationType();
    }
}
