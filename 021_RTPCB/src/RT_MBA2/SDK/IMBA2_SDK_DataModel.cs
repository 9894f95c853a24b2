/*
 * SDK entry to a model. After the repeated core-object slots, it returns the parts and the mates,
 * each as an array list of core objects.
 */
using System;
using System.Runtime.InteropServices;
using RT_MBA.Types;

namespace RT_MBA2.SDK;

[Guid("2942EA2E-2C91-4FC8-84C4-845001612622")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA2_SDK_DataModel : IMBA2_SDK_CoreObject
{
    TMBAObjectKind GetObjectKind();

    [return: MarshalAs(UnmanagedType.Interface)]
    IMBA2_SDK_Document GetDocument();

    [return: MarshalAs(UnmanagedType.Interface)]
    IMBA2_SDK_ArrayList GetParts();

    [return: MarshalAs(UnmanagedType.Interface)]
    IMBA2_SDK_ArrayList GetMates();
}
