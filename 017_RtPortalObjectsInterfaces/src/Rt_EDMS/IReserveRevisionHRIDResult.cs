/*
 * COM contract for an asynchronous result built on IEDM_AsyncResult that exposes only the
 * inherited members.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_EDMS
{
    [Guid("58553281-10D8-492C-BC1C-C384F4C5E3F8")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IReserveRevisionHRIDResult : IEDM_AsyncResult
    {
        [return: MarshalAs(UnmanagedType.I1)]
        new bool IsDone();
        [return: MarshalAs(UnmanagedType.Interface)]
        new IEDM_AsyncContext GetContext();
        new void CancelCallback();
        [return: MarshalAs(UnmanagedType.I1)]
        new bool WaitUntilDone([In] int argSeconds);
        [return: MarshalAs(UnmanagedType.Interface)]
        new IEDM_Result GetOutput();
        [return: MarshalAs(UnmanagedType.BStr)]
        new string VaultGUID();
        /// <summary>
        /// GetResult and SetResult are kept only as parameterless placeholders, so the slot count
        /// and order still match the base vtable.
        /// </summary>
        new void DoNotUse_GetResult_0();
        new void DoNotUse_SetResult_1();
    }
}
