/*
 * Declares an IUnknown-based COM interface that reads a predefined output set's name, category,
 * caption and three ordering values, with member order fixing vtable slots.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_Workspace;

[Guid("F8850B27-1C37-45A4-AC57-786F8FEC34FE")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IPredefinedOutput
{
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_SetName();

    TOutputCategory DM_SetCategory();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_SetCaption();

    /// <summary>
    /// The ordering values come back as strings, not numbers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_SortOrder();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_GroupOrder();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_VisibleOrder();
}
