/*
 * Declares an IUnknown-based COM interface of four DoNotUse_ members that take no arguments and
 * return nothing; each still fills one vtable slot in declaration order.
 */
namespace SCHInterfaces
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;
    [ComVisible(true), Guid("15DF094B-7616-4B6E-8BB2-FAD8FDA1F23A"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFileError
    {

        void DoNotUse_ClearIOResult_0();

        void DoNotUse_CheckIOErrors_1();
        void DoNotUse_ResetIOChecker_2();
        void DoNotUse_NoFileError_3();

    }

}
