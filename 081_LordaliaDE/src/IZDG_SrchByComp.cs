/*
 * Defines a COM search interface that takes property-based criteria for connected components and
 * connected pins and gives back its result only through the Search getter.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Lordalia.DE
{
    [ComImport, Guid("CD8CBB92-70AB-4C51-8EE1-160743499632"), InterfaceType(ComInterfaceType.InterfaceIsDual), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IZDG_SrchByComp
    {
        /// <summary>
        /// Each criterion is a property name, a value, a wildcard flag and an operator, all passed
        /// in as input only.
        /// </summary>
        [DispId(0x60020000)]
        void SetConnectedComp([In, MarshalAs(UnmanagedType.BStr)]string bstrPropName, [In, MarshalAs(UnmanagedType.BStr)]string bstrPropValue, [In]bool bWild, [In]_ZDG_OPERATOR_TYPE OperatorType);
        [DispId(0x60020001)]
        void SetConnectedPin([In, MarshalAs(UnmanagedType.BStr)]string bstrPropName, [In, MarshalAs(UnmanagedType.BStr)]string bstrPropValue, [In]bool bWild, [In]_ZDG_OPERATOR_TYPE OperatorType);
        /// <summary>
        /// Reading Search makes the COM call, and its VARIANT result arrives as an object the
        /// caller must cast.
        /// </summary>
        [DispId(0x60020002)]
        object Search { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60020002)] [return: MarshalAs(UnmanagedType.Struct)]get; }
  
    }
}
