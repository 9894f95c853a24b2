/*
 * Declares a COM interface, found by the GUID below and laid out as an IUnknown vtable in
 * declaration order, for a list of IHandlerInfo entries. Entries can be added, counted, fetched by
 * Int32 index, cleared, or invoked by key with shift state or by string ID, with one-byte bool
 * results.
 */
using System;
using System.Runtime.InteropServices;
using rt_basic;

namespace SCHInterfaces
{
    [Guid("5194B4E9-BC96-4E5C-B360-02A8F8E2AAC0")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEventHandlersList
    {
        void AddHandler([In, MarshalAs(UnmanagedType.Interface)] IHandlerInfo argHandlerInfo);
        [return: MarshalAs(UnmanagedType.I1)]
        bool CallHandlerByKey(Int32 argKey, TShiftState argShift);
        [return: MarshalAs(UnmanagedType.I1)]
        bool CallHandlerByPLID([In, MarshalAs(UnmanagedType.BStr)] string argProcessLauncherID);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAllKeysHelp([MarshalAs(UnmanagedType.I1)] bool argAddHeader);
        void Clear();
        Int32 GetCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        IHandlerInfo Get(Int32 argIndex);
    }
}
