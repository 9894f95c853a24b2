/*
 * COM contract for a data-loading adapter that pairs StartLoadData with getter and setter pairs
 * for delegate callbacks and a column-info dictionary.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_EDMS
{
    [Guid("613075FC-639F-4EAB-B854-CA68FA1963E6")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IExportDataAdapter
    {
        void StartLoadData();
        TExporterProcessGridDataSourceHandlerMethod GetOnAcceptedData();
        void SetOnAcceptedData(TExporterProcessGridDataSourceHandlerMethod argValue);
        /// <summary>
        /// GetOnIsActive pairs with SetGetOnIsActive, and both pass a TUpdateProgressEventMethod
        /// delegate. None of the delegates carries a MarshalAs attribute, so default delegate
        /// marshaling applies.
        /// </summary>
        TUpdateProgressEventMethod GetOnIsActive();
        void SetGetOnIsActive(TUpdateProgressEventMethod argValue);
        TProgressEventMethod GetStartPreparing();
        void SetStartPreparing(TProgressEventMethod argValue);
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDMS_DictionaryWideString GetColumnsInfo();
        void SetColumnsInfo([MarshalAs(UnmanagedType.Interface), In] IEDMS_DictionaryWideString argValue);
    }
}
