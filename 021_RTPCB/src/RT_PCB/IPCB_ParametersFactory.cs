/*
 * Creates parameter objects, empty parameter lists and per-primitive parameter sets over COM, so
 * managed code obtains new IPCB_Parameter and IPCB_ParameterList instances from the native side.
 */
namespace RT_PCB
{
    using System;
    using System.Runtime.InteropServices;

    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("378159E2-3996-4F2A-B849-13AA16BD84E4")]
    [ComVisible(true)]
    public interface IPCB_ParametersFactory
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Parameter CreateParameter([In] string argName, [In] string argValue, [MarshalAs(UnmanagedType.I1)] bool argIsInherited);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_ParameterList CreateParameterList();
        /// <summary>
        /// CreatePrimitiveParameters and CreatePrimitiveParametersOfVariant share one signature,
        /// which C# allows only under different names. Each one is its own vtable slot.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_PrimitiveParameters CreatePrimitiveParameters([In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrimitive, [In] string argVariantName);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Parameter CreateParameterNameValue([In] string argName, [In] string argValue);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_PrimitiveParameters CreatePrimitiveParametersOfVariant([In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrimitive, [In] string argVariantName);
    }
}
