/*
 * Declares a COM report entry that exposes name/value parameters and a set of tables. Through
 * GetChildrenIterator it also reaches an iterator whose items are again entries of this type,
 * which forms a tree.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_IntegratedLibrary
{
    [Guid("FB803B43-F3C2-4476-99C2-273BEA7A1C02")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface ILibObjectReportInfo : RT_IntegratedLibrary.IReportParameters
    {
        /// <summary>
        /// For an IUnknown interface, interop does not lay out base-interface slots in the derived
        /// vtable, so the slots used here must be declared in this order.
        /// </summary>
        Int32 GetParameterCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetParameterName(Int32 argIndex);
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetParameterValue(Int32 argIndex);
        Int32 GetTableCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_IntegratedLibrary.IReportTableInfo GetTableInfo(Int32 argIndex);
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetChildrenTitle();
        /// <summary>
        /// Returns the ILibObjectIterator type declared alongside, so the nesting can continue to
        /// any depth.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_IntegratedLibrary.ILibObjectIterator GetChildrenIterator();
    }
}
