/*
 * Declares a COM-visible status interface with three BSTR text slots, each with its own getter and
 * setter, plus push and pop calls and three calls that take tick counts as 32-bit integers. Native
 * callers bind through the IUnknown vtable, so the member order and the fixed GUID must stay
 * unchanged.
 */
namespace RT_Importer
{
    using System.Runtime.InteropServices;

    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("B1E21CD0-5DE9-4365-993A-A5DB346FDBA1")]
    public interface IHandler_Status
    {
        /// <summary>
        /// The return attribute still binds to the next method across the blank line, so the text
        /// comes back as a BSTR.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)]

        string Get_StatusText1();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)]

        string Get_StatusText2();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)]

        string Get_StatusText3();

        void Set_StatusText1([System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)] System.String argValue);

        void Set_StatusText2([System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)] System.String argValue);

        void Set_StatusText3([System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)] System.String argValue);

        void PushStatusText();

        void PopStatusText();

        void PercentBegin(System.Int32 argTotalTicks);

        void PercentInc(System.Int32 argTicks);

        void PercentEnd();
    }
}
