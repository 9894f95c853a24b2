/*
 * COM-visible list contract built on IInterfaceList that adds typed access to wide-string
 * collections by integer index.
 */
using System;
using System.Runtime.InteropServices;
using RT_CommonInterfaces;
using rt_basic;

namespace Rt_EDMS
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown )]
    [Guid("333B823B-3335-49D3-95F2-615C043FCF7B")]
    public interface IEDMS_WideStringsList: IInterfaceList
    {
        /// <summary>
        /// Seventeen placeholders, declared with new over same-named base members, hold vtable
        /// slots in order so GetWideStrings lands after them, because .NET interop lays out an
        /// IUnknown interface from its own declarations only.
        /// </summary>
        new void DoNotUse_Get_0();
        new void DoNotUse_GetCapacity_1();
        new void DoNotUse_GetCount_2();
        new void DoNotUse_Put_3();
        new void DoNotUse_SetCapacity_4();
        new void DoNotUse_SetCount_5();
        new void DoNotUse_Clear_6();
        new void DoNotUse_Delete_7();
        new void DoNotUse_Exchange_8();
        new void DoNotUse_First_9();
        new void DoNotUse_IndexOf_10();
        new void DoNotUse_Add_11();
        new void DoNotUse_Insert_12();
        new void DoNotUse_Last_13();
        new void DoNotUse_Remove_14();
        new void DoNotUse_Lock_15();
        new void DoNotUse_Unlock_16();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_CommonInterfaces.IWideStrings GetWideStrings(int argi);
    }
}
