/*
 * Declares the COM contract for an object that names, converts, pushes and pops special strings
 * for PCB primitives and boards, and that can hold a cache built from a parameter list. Like the
 * other interfaces, it is bound by its Guid and method order.
 */
namespace RT_PCB {
    using System;
    using System.Runtime.InteropServices;
    
    
    [Guid("81BD3F50-7D49-4835-968D-CC5E6D9D46A2")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_SpecialStringConverter {
        IntPtr I_ObjectAddress();
        string FirstSpecialStringName();
        string NextSpecialStringName();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Convert([In()] [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrimitive, [In()] string argString, out string argConvertedString);
        [return: MarshalAs(UnmanagedType.I1)]
        bool PushStaticStringValue([In()] string argSpecialString, [In()] string argNewValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool PopStaticStringValue([In()] string argSpecialString);
        [return: MarshalAs(UnmanagedType.I1)]
        bool Convert([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrimitive, [In()] string argString, [MarshalAs(UnmanagedType.I1)] bool argWholeString, out string argConvertedString);
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsVCSRevisionSpecialString([In()] [MarshalAs(UnmanagedType.BStr)] string argString);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_WideStrings GetBoardSpecificSpecialStrings([In()] [MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
        void AddSpecialStringConverterCache([In()] [MarshalAs(UnmanagedType.Interface)] RT_ParameterList.IParameterList argData);
        void RemoveSpecialStringConverterCache();
    }
}
