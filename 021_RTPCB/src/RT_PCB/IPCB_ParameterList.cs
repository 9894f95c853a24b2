/*
 * Holds parameter objects in a COM-side list that managed code can add to, read, replace and
 * remove from, either by integer index or by name, with GetCount giving the size.
 */
namespace RT_PCB
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("2B850413-8DBD-4525-8C02-01887AAC71F0")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPCB_ParameterList
    {
        void Add([In, MarshalAs(UnmanagedType.Interface)] IPCB_Parameter argParameter);
        void Clear();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Parameter FindByName([In] string argName);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Parameter GetByIndex(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Parameter GetByName([In] string argName);
        int GetCount();
        void RemoveByIndex(int argIndex);
        void RemoveByName([In] string argName);
        void SetByIndex(int argIndex, [In, MarshalAs(UnmanagedType.Interface)] IPCB_Parameter argParameter);
        /// <summary>
        /// TryRemoveByName reports its outcome through a one-byte bool, whereas RemoveByName
        /// returns nothing.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool TryRemoveByName([In] string argName);
    }
}
