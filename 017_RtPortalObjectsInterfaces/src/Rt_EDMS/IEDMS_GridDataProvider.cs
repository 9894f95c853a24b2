/*
 * Grid data source that holds column and parameter dictionaries. It accepts a wide-strings list
 * through DoExport, or an IEDMS_GridDataExporter through LoadAndProcessData. Because it extends
 * IEDMS_InterfaceContainer, the base interface's members take the first vtable slots and these six
 * follow in order.
 */
namespace Rt_EDMS
{
    [System.Runtime.InteropServices.GuidAttribute("9BFB643E-AAAC-4FAC-A659-042A186FFE86")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface IEDMS_GridDataProvider : IEDMS_InterfaceContainer
    {
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IEDMS_DictionaryWideString GetColumns();
        /// <summary>
        /// The setter replaces the whole IEDMS_DictionaryWideString in one call rather than adding
        /// single entries, and SetParameters works the same way.
        /// </summary>
        void SetColumns([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IEDMS_DictionaryWideString argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IEDMS_DictionaryWideString GetParameters();
        void SetParameters([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IEDMS_DictionaryWideString argValue);
        void DoExport([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IEDMS_WideStringsList argDataSource);
        /// <summary>
        /// The result is marshaled as a one-byte bool (I1), not a four-byte Win32 BOOL, so the
        /// other side of the call must return a single byte.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool LoadAndProcessData([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IEDMS_GridDataExporter argDataProcessor);
    }

}
