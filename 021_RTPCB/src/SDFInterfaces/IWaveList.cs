/*
 * Declares the COM contract for a list of waves whose only callable member returns the primitive
 * at an index. The rest are empty slots that hold their vtable positions. Because an IUnknown
 * interface binds calls by slot order, every slot must stay in place for GetProperty_Primitive to
 * be found.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SDFInterfaces
{
    [Guid("D50A2958-29EF-4907-9135-A32D8982208F")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IWaveList : IPrimitiveList, rt_basic.IInterfaceList
    {
        /// <summary>
        /// Seventeen slots in a row, all parameterless and void, hold their vtable positions in
        /// this order; none can be dropped or reordered.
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
        IPrimitive GetProperty_Primitive(int argIndex);
        void DoNotUse_GetProperty_Wave_0();
    }
}
