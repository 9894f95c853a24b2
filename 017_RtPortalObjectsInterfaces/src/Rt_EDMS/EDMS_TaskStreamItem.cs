/*
 * Declares COM interfaces, based on IUnknown, through which native code reads a task's stream.
 * IEDMS_TaskStreamList returns stream items by position. Each item exposes its text, author,
 * creation time, attachments and a list of changes. IEDMS_TaskUserActionList returns user actions
 * by position or by object GUID. The three list interfaces derive from rt_basic.IInterfaceList but
 * list placeholder methods before their own getters, because COM interop lays out a vtable only
 * from the methods an interface declares itself.
 */
using System.Runtime.InteropServices;

namespace Rt_EDMS
{
    [Guid("B5CA7D8E-712A-4038-AC9B-AD250B17C328")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IEDMS_TaskStreamItem
    {
        /// <summary>
        /// Strings cross the boundary as BSTRs: the callee allocates them and the caller frees them
        /// after conversion. The same applies to every string getter and string parameter in these
        /// interfaces.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTaskGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCreatedByGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCreatedByName();
        double GetCreatedAt();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetText();
        /// <summary>
        /// Attachments come back as a wide-string dictionary interface pointer rather than a
        /// managed collection.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDMS_DictionaryWideString GetAttachments();
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDMS_TaskStreamItemChangeList GetChanges();
    }

    [Guid("2C6A8EFA-2C9C-4A7C-BDAE-64786E4235EA")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IEDMS_TaskStreamItemChangeList : rt_basic.IInterfaceList
    {
        /// <summary>
        /// The seventeen DoNotUse members fill vtable slots in declaration order so that
        /// GetStreamItemChange falls directly after them. Removing or reordering any of them shifts
        /// the slot that native callers invoke.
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
        /// <summary>
        /// argi is a 32-bit position passed by value, and the change comes back as an interface
        /// pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDMS_TaskStreamItemChange GetStreamItemChange(int argi);
    }

    [Guid("B1059F93-E9EA-4042-AAEB-21ACC975DBE1")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IEDMS_TaskStreamList : rt_basic.IInterfaceList
    {
        /// <summary>
        /// This interface uses the same seventeen-slot padding, so GetStreamItem sits at the same
        /// vtable position as GetStreamItemChange.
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
        IEDMS_TaskStreamItem GetStreamItem(int argi);
    }

    [Guid("0FBD3505-C61E-4E91-AF52-7BEBF45FBE98")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IEDMS_TaskUserAction
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetObjectGUID();
        TTaskUserActionType GetActionType();
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDMS_TaskAttributeList GetParameters();
    }

    [Guid("984AFE87-6753-45B2-B810-BC58574918CC")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IEDMS_TaskUserActionList : rt_basic.IInterfaceList
    {
        /// <summary>
        /// After the same padding, this interface declares two methods of its own. GetAction must
        /// stay before FindActionByObjectGUID to keep their slots.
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
        IEDMS_TaskUserAction GetAction(int argi);
        /// <summary>
        /// Returns the matching action and also writes its position to argIndex, so a lookup by
        /// GUID yields an index that can be passed to GetAction.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDMS_TaskUserAction FindActionByObjectGUID([In, MarshalAs(UnmanagedType.BStr)] string argObjectGUID, out int argIndex);
    }
}
