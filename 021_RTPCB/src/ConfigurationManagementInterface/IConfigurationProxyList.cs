/*
 * Declares, for COM and based directly on IUnknown, the interface of a list of configuration
 * proxies. Every member is a parameterless DoNotUse placeholder, so managed code can hold and pass
 * the interface, but its entries only keep vtable slots in order.
 */
using System.Runtime.InteropServices;

namespace ConfigurationManagementInterface
{
    [Guid("4851B7AE-089D-483C-9D93-9737D6E5ACD3")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IConfigurationProxyList : rt_basic.IInterfaceList
    {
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
        /// Suffix numbers restart at zero here, so they do not give the slot; declaration order
        /// does.
        /// </summary>
        void DoNotUse_Get_ConfigurationProxy_0();
        void DoNotUse_IndexByFullFilename_1();
    }
}
