/*
 * Declares a COM list of interface pointers that extends rt_basic.IInterfaceList yet begins with
 * seventeen parameterless DoNotUse placeholders. With InterfaceIsIUnknown, interop lays out the
 * vtable only from members declared here. The placeholders therefore fill the leading slots, and
 * the _ISafeInterfaceList methods, which follow in the same order as the placeholder names, take
 * the slots after them. Items enter and leave as COM interface pointers typed as object.
 */
namespace RT_SafeInterfaceList
{
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("7C114595-30F9-46EB-96D7-6194112EA06A")]
    public interface ISafeInterfaceList : rt_basic.IInterfaceList
    {
        /// <summary>
        /// These take and return nothing, so they reserve positions rather than describe a callable
        /// signature. Removing or reordering any of them moves every method below to another slot.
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

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        object Get_ISafeInterfaceList(int argIndex);
        int GetCapacity_ISafeInterfaceList();
        int GetCount_ISafeInterfaceList();
        void Put_ISafeInterfaceList(
            int argIndex, 
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            object argItem);
        void SetCapacity_ISafeInterfaceList(int argNewCapacity);
        void SetCount_ISafeInterfaceList(int argNewCount);
        void Clear_ISafeInterfaceList();
        void Delete_ISafeInterfaceList(int argIndex);
        void Exchange_ISafeInterfaceList(int argIndex1, int argIndex2);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        object First_ISafeInterfaceList();
        int IndexOf_ISafeInterfaceList(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]     
            object argItem);
        int Add_ISafeInterfaceList(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            object argItem);
        void Insert_ISafeInterfaceList(
            int argIndex, 
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            object argItem);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        object Last_ISafeInterfaceList();
        int Remove_ISafeInterfaceList(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            object argItem);
        /// <summary>
        /// Lock and Unlock take and return nothing, and no member here reports whether the list is
        /// locked.
        /// </summary>
        void Lock_ISafeInterfaceList();
        void Unlock_ISafeInterfaceList();
    }
}
