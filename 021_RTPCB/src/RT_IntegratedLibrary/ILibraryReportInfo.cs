/*
 * Declares a top-level library report that gives parameters, a title, a component count and list,
 * and an iterator over the report's objects.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_IntegratedLibrary
{
    [Guid("6F51EE32-2AC2-4873-918A-15542AABFA0F")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface ILibraryReportInfo : RT_IntegratedLibrary.IReportParameters
    {
        Int32 GetParameterCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetParameterName(Int32 argIndex);
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetParameterValue(Int32 argIndex);
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetTitle();
        /// <summary>
        /// This is the entry point into the tree of ILibObjectReportInfo entries, which are reached
        /// through ILibObjectIterator.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_IntegratedLibrary.ILibObjectIterator GetLibraryIterator();
        /// <summary>
        /// The count is an Int32, and the list comes back as one BSTR string rather than as
        /// objects.
        /// </summary>
        Int32 GetComponentCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetComponentList();
    }
}
