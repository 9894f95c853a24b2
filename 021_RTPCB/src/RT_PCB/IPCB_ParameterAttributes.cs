/*
 * Reads, tests, sets and resets string attributes looked up by name, one at a time or all together
 * through ResetAllAttributes, with calls dispatched by vtable slot order.
 */
namespace RT_PCB
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("9273934D-955B-417F-9049-6E3C20AE7476")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPCB_ParameterAttributes
    {
        string GetAttribute([In] string argName);
        [return: MarshalAs(UnmanagedType.I1)]
        bool HasAttribute([In] string argName);
        void SetAttribute([In] string argName, [In] string argValue);
        void ResetAttribute([In] string argName);
        void ResetAllAttributes();
    }
}
