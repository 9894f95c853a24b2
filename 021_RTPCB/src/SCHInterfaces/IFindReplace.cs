/*
 * Declares an IUnknown-based COM interface of four DoNotUse_ members, none taking arguments or
 * returning values; their declaration order sets the vtable slot each one occupies.
 */
namespace SCHInterfaces
{

    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// IFindReplace interface 
    /// </summary>
    [ComVisible(true), Guid("595A90F8-5552-4094-8975-4E0470B37438"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFindReplace
    {
        void DoNotUse_DoTextFind_0();
        void DoNotUse_DoComponentFind_1();
        void DoNotUse_DoTextFindAndReplace_2();
        void DoNotUse_DoFindNextText_3();
    }
}
