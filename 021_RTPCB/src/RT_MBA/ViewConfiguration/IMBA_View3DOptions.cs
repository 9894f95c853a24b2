/*
 * Holds the 3D view's projection type, perspective or orthographic, with one getter and one
 * setter.
 */
using RT_MBA.Types;
using System;
using System.Runtime.InteropServices;

namespace RT_MBA.ViewConfiguration;

[Guid("38224D46-4C2F-46B6-BCE8-81C8D74458D0")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA_View3DOptions
{
    TMBAProjectionType GetState_ProjectionType();

    void SetState_ProjectionType(TMBAProjectionType argValue);
}
