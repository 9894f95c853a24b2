/*
 * Declares a COM interface, based on IUnknown, that exposes wire placement control: reading and
 * setting the line placement mode and an autowirer flag, running an autowirer for a wire between
 * two points, and switching or deriving the mode from polylines.
 */
namespace SCHInterfaces
{
using System;
using System.Runtime.InteropServices;

using Rt_Schematic;

[ComVisible(true)]
[GuidAttribute("2B819C14-9E2F-4BF7-8B40-1A13F596E074")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IWirerManager {
    TLinePlaceMode GetState_PlacementMode();

    /// <summary>
    /// Booleans are marshalled as one-byte values rather than the default four-byte Win32 BOOL, so
    /// native callers must use the same size.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_AutowirerCreated();

    void SetState_PlacementMode(TLinePlaceMode argPlacementMode);

    void SetState_AutowirerCreated([MarshalAs(UnmanagedType.I1)] bool argB);

    /// <summary>
    /// The wire is passed as a COM interface pointer, and the two endpoints as 32-bit coordinate
    /// pairs.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool AutoWirerExecute([MarshalAs(UnmanagedType.Interface)] ISch_Wire argWire, Int32 argX1, Int32 argY1, Int32 argX2, Int32 argY2);

    void AutoWirerOptions();

    void AutoWirerFinish();

    void AutoToggleToNextMode();

    void ToggleToNextMode();

    void ToggleToNextModeGroup();

    void SetModeFromAdjacentPrimitives([In, MarshalAs(UnmanagedType.Interface)] IBasicPolyline argPolyline, rt_basic.TLocation argLocation);

    void SetModeFromEditedPolylineVertex([In, MarshalAs(UnmanagedType.Interface)] IBasicPolyline argPolyline, Int32 argPointIndex);
}
}
