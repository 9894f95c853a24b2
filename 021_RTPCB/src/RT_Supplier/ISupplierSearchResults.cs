/*
 * Describes, as a COM interface with a fixed IID, the result set of one supplier search: source
 * relationships read by position, plus one error object and one statistics object that can be read
 * and replaced. It derives from IInterfaceIsIUnknown, so clients call it through the vtable only,
 * and the declared member order is the binary contract.
 */
using System;
using System.Runtime.InteropServices;
using Rt_MelnotroLibrary;
using RT_Supplier;
using RT_CommonInterfaces;

namespace RT_Supplier
{
    [ComVisible(true)]
    [Guid("AA500CCE-6367-4369-8D68-092541CE8F02")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISupplierSearchResults : rt_basic.IInterfaceList
    {
        /// <summary>
        /// These seventeen argumentless slots, numbered 0 to 16 in their names, put
        /// GetSourceRelationship at slot 17 after IUnknown's three. Removing or reordering any of
        /// them shifts every later call onto the wrong method.
        /// </summary>
        void DoNotUse_Get_0();

        void DoNotUse_GetCapacity_1();

        void DoNotUse_GetCount_2();

        void DoNotUse_Put_3();

        void DoNotUse_SetCapacity_4();

        void DoNotUse_SetCount_5();

        void DoNotUse_Clear_6();

        void DoNotUse_Delete_7();

        void DoNotUse_Exchange_8();

        void DoNotUse_First_9();

        void DoNotUse_IndexOf_10();

        void DoNotUse_Add_11();

        void DoNotUse_Insert_12();

        void DoNotUse_Last_13();

        void DoNotUse_Remove_14();

        void DoNotUse_Lock_15();

        void DoNotUse_Unlock_16();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISupplierSourceRelationship GetSourceRelationship(int argI);

        [return: MarshalAs(UnmanagedType.Interface)]
        ISupplierSearchError GetSearchError();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISupplierSearchStatistics GetSearchStatistics();

        void SetSearchError([MarshalAs(UnmanagedType.Interface)] ISupplierSearchError argValue);

        void SetSearchStatistics([MarshalAs(UnmanagedType.Interface)] ISupplierSearchStatistics argValue);
    }
}
