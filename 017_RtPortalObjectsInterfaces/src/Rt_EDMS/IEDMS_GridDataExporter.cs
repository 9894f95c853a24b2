/*
 * COM contract for exporting grid data. ExportData receives the rows as an
 * rt_basic.IInterfaceList, and IEDMS_GridDataProvider.LoadAndProcessData accepts an object of this
 * type as its processor.
 */
namespace Rt_EDMS
{
    [System.Runtime.InteropServices.GuidAttribute("5305EC11-76E2-4A99-8F22-1A4501DF7299")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface IEDMS_GridDataExporter
    {
        void ExportData([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] rt_basic.IInterfaceList argDataSource);
        /// <summary>
        /// On an IUnknown-only interface the vtable follows declaration order. These six members
        /// therefore have to keep their places, and anything new belongs after them.
        /// </summary>
        void DoNotUse_GetProgressEventHandler_1();
        void DoNotUse_SetProgressEventHandler_2();
        void DoNotUse_GetCompleteEventHandler_3();
        void DoNotUse_SetCompleteEventHandler_4();
        void DoNotUse_GetStartEventHandler_5();
        void DoNotUse_SetStartEventHandler_6();
    }

}
