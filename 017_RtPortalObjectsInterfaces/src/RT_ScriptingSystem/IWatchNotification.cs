/*
 * COM-visible IUnknown interface that extends INotification; callers read a code, an ID and an
 * expression, and the expression is marshalled as a BSTR.
 */
using System;

using System.Runtime.InteropServices;

using RT_ClientServerInterface;
using Basic;

namespace RT_ScriptingSystem
{
    [ComVisible(true)]
    [Guid("1604F30D-68FD-4757-A299-C47FF44AB71E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IWatchNotification : INotification
    {
        Int32 GetCode();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetExpression();

        Int32 GetID();
    }
}
