/*
 * COM contract for an attribute list layered on rt_basic.IInterfaceList, whose members are all
 * parameterless placeholders that only reserve vtable positions.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_EDMS
{
    [Guid("4851B7AE-089D-483C-9D93-9737D6E5ACD3")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IEMDS_AttributeList : rt_basic.IInterfaceList
    {
        /// <summary>
        /// The seventeen inherited slots are repeated in the base's order so that the two
        /// attribute-specific slots below land after them. Removing or reordering any line shifts
        /// every later slot.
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
        void DoNotUse_Get_Attribute_0();
        void DoNotUse_FindAttribute_1();
    }
}
