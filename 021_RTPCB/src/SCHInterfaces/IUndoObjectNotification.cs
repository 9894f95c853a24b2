using System;
using System.Runtime.InteropServices;

namespace SCHInterfaces {
    /// <interface>IUndoObjectNotification</interface>
    [Guid("EA789E77-BEC5-4CFF-B0E2-E8BFB3F7A660")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUndoObjectNotification : IEditObjectListNotification, IAssistantNotification {
        /// <summary>
        /// This sits in the first slot of this interface, after the slots of the bases it extends.
        /// The DoNotUse members that follow exist only to hold their vtable positions, so deleting
        /// or reordering them shifts every slot after them.
        /// </summary>
        int GetState_Code();

        /// <function>Do not use.</function>
        void DoNotUse_GetState_ObjectsCount_0();

        /// <function>Do not use.</function>
        void DoNotUse_GetState_Object_1();

        /// <function>Do not use.</function>
        void DoNotUse_AddObject_2();

        /// <function>Do not use.</function>
        void DoNotUse_Clear_3();

        /// <function>Do not use.</function>
        void DoNotUse_GetState_ActionCode_0();

        /// <function>Do not use.</function>
        void DoNotUse_AddObjectWithCode_1();
    }
}
