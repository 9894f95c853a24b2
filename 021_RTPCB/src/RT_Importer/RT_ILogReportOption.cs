/*
 * Defines a byte-sized category for log text and a COM-visible interface with three boolean log
 * switches, their getters and setters, and a reset call.
 */
namespace RT_Importer
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Members take the implicit values 0, 1 and 2 in declaration order, so inserting one in the
    /// middle renumbers the ones after it.
    /// </summary>
    public enum TLogTextType : byte
    {
        eLogTextType_Error,
        eLogTextType_Warning,
        eLogTextType_Event
    }

    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("5A2E66F9-DD93-416D-ABCB-97F563BD8F0F")]
    public interface ILogReportOption
    {
        [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.I1)]

        bool Get_LogAllErrors();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.I1)]

        bool Get_LogAllWarnings();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.I1)]

        bool Get_LogAllEvents();

        /// <summary>
        /// Setters take the same one-byte I1 bool that the getters return, so native code passes a
        /// single byte in both directions.
        /// </summary>
        void Set_LogAllErrors([System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.I1)] 
            bool argValue);

        void Set_LogAllWarnings([System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.I1)] 
            bool argValue);

        void Set_LogAllEvents([System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.I1)] 
            bool argValue);

        void SetState_Default();
    }

}
