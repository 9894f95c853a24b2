/*
 * Declares a COM-visible interface for a list of record results, carrying a message, a success
 * flag and a fault code alongside indexed access to records and to the first error among them.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_EDMS
{
    /// <summary>
    /// Being IUnknown-based, COM callers bind by vtable slot in declaration order, so reordering or
    /// inserting members breaks existing clients.
    /// </summary>
    [ComVisible(true), Guid("3C171746-2DB5-4170-8206-037669326F3C"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEDM_RecordResultList : IEDM_Result, IEDM_Object
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_Object Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IEDM_Object argObject);
        void SetMessage([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// I1 marshals the bool as a single byte rather than a four-byte Win32 BOOL.
        /// </summary>
        void SetSuccess([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();
        void SetError([In, MarshalAs(UnmanagedType.BStr)] string argMessage);
        void SetFaultCode([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFaultCode();
        int GetRecordsCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_RecordResult GetRecord(int argIndex);
        void ClearRecords();
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_RecordResult AddRecord();
        void DeleteRecord(int argIndex);
        int GetFirstErrorIndex();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFirstErrorMessage();
    }
}
