/*
 * Section-view settings: a state from TMBASectionViewState, a flag for flipping the cutout zone,
 * and planes read by index against GetState_PlaneCount.
 */
using RT_MBA.Types;
using System;
using System.Runtime.InteropServices;

namespace RT_MBA.ViewConfiguration;

[Guid("D691D000-4B89-4972-9B97-5FF0324D4747")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA_SectionViewConfiguration
{
    TMBASectionViewState GetState_SectionViewState();

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_FlipCutoutZone();

    /// <summary>
    /// Planes can be read through this interface but not added or removed; only their own options
    /// are changed.
    /// </summary>
    int GetState_PlaneCount();

    [return: MarshalAs(UnmanagedType.Interface)]
    IMBA_SectionViewPlaneOptions GetState_Plane(int argIndex);

    void SetState_SectionViewState(TMBASectionViewState argState);

    void SetState_FlipCutoutZone([MarshalAs(UnmanagedType.I1)] bool argValue);
}
