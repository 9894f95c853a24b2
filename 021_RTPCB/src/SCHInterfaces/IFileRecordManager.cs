/*
 * Declares an IUnknown-based COM interface of three DoNotUse_ members that take no arguments and
 * return nothing; their declaration order fixes the vtable slot each one occupies.
 */
namespace SCHInterfaces
{

    /// <summary>
    /// IFileRecordManager interface 
    /// </summary>
    /// 

    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    [ComVisible(true), Guid("E1786691-C929-4E94-A221-417F367F1DA1"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFileRecordManager
    {
        void DoNotUse_SetState_Path_0();
        void DoNotUse_GetState_Path_1();
        void DoNotUse_Run_2();
    }
}
