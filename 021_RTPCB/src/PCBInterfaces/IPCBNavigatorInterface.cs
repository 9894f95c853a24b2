/*
 * COM interface for a navigator panel. Its panel mode is set and read as a TPanelMode, and six
 * getters return item lists as IInterfaceList, split into top, middle and bottom groups.
 */
using System;
using System.Runtime.InteropServices;
using rt_basic;

namespace PCBInterfaces
{
    [Guid("2C33A100-38C2-4430-97EA-675F88E79E7B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPCBNavigatorInterface
    {
        void SetState_PanelMode(TPanelMode argPanelMode);
        TPanelMode GetState_PanelMode();

        /// <summary>
        /// The GetAll getters return every item in a group, while the matching GetSelected getters
        /// return only the selected ones.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IInterfaceList GetAllItemsTop();

        [return: MarshalAs(UnmanagedType.Interface)]
        IInterfaceList GetAllItemsMiddle();

        [return: MarshalAs(UnmanagedType.Interface)]
        IInterfaceList GetAllItemsBottom();

        [return: MarshalAs(UnmanagedType.Interface)]
        IInterfaceList GetSelectedItemsTop();

        [return: MarshalAs(UnmanagedType.Interface)]
        IInterfaceList GetSelectedItemsMiddle();

        [return: MarshalAs(UnmanagedType.Interface)]
        IInterfaceList GetSelectedItemsBottom();
    }
}
