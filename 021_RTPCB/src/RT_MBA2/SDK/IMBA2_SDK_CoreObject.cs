/*
 * Smallest SDK object contract: an implementing object reports its kind and its document.
 */
using RT_MBA.Types;
using System;
using System.Runtime.InteropServices;

namespace RT_MBA2.SDK;

[Guid("63BAF4FC-BF28-4B97-8C65-F21FA86A2D68")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA2_SDK_CoreObject
{
    TMBAObjectKind GetObjectKind();

    [return: MarshalAs(UnmanagedType.Interface)]
    IMBA2_SDK_Document GetDocument();
}
