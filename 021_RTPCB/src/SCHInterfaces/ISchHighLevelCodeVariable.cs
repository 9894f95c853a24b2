/*
 * Declares a COM-visible, IUnknown-based interface whose vtable holds one method returning a
 * pointer-sized IntPtr value, followed by six parameterless void methods in declaration order.
 */
using System;
using System.Runtime.InteropServices;

namespace SCHInterfaces
{
    [ComVisible(true)]
    [Guid("AD1D55A4-0F33-4E79-B80A-AD33A6770BF5")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchHighLevelCodeVariable : IDecapsulable
    {
        IntPtr I_ObjectAddress();

        void DoNotUse_SetState_Name_0();

        void DoNotUse_SetState_MemoryName_1();

        void DoNotUse_SetState_AbsoluteAddress_2();

        void DoNotUse_GetState_Name_3();

        void DoNotUse_GetState_MemoryName_4();

        void DoNotUse_GetState_AbsoluteAddress_5();
    }
}
