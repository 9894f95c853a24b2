/*
 * SDK view of a component: an integer ID, a BSTR name and its part. The core-object methods are
 * repeated first so their IUnknown vtable slots stay in place.
 */
using RT_MBA.Types;
using System;
using System.Runtime.InteropServices;

namespace RT_MBA2.SDK;

[Guid("73ED1BB8-A362-4698-B12E-2AB538188B2B")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA2_SDK_Component : IMBA2_SDK_CoreObject
{
    TMBAObjectKind GetObjectKind();

    [return: MarshalAs(UnmanagedType.Interface)]
    IMBA2_SDK_Document GetDocument();

    int GetComponentId();

    [return: MarshalAs(UnmanagedType.BStr)]
    string GetName();

    [return: MarshalAs(UnmanagedType.Interface)]
    IMBA2_SDK_Part GetPart();
}
