/*
 * Declares an IUnknown-based COM interface that extends IViewNotification with a code query and a
 * state query.
 */
using System;
using System.Runtime.InteropServices;
using RT_ClientServerInterface;
using GS = Basic;
using SCH;

namespace SCH
{
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    [Guid("65E468DD-BC0B-4D4C-9119-FFDCDD53B160")]
    public interface IViewNotification_GrafObject : IViewNotification
    {
        int GetCode();

        /// <summary>
        /// The state is marshalled as a COM interface pointer rather than as a variant.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        object GetState_GrafObject();
    }
}
