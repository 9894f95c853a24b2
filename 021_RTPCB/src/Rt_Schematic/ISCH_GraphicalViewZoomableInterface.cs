namespace Rt_Schematic {
using System;
using System.Runtime.InteropServices;
using rt_basic;


/// <summary>
///A special case that provides an interface for querying the zoom status of an SCH_GraphicalViewZoomable object
/// </summary>
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[Guid("52DAFD00-1567-4788-8F04-E25C8C1C03FD")]
[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
public interface ISCH_GraphicalViewZoomableInterface
{
/// <summary>
///Returns the zoom factor of a zoomable entity. e.g. 1.0 is default, 2.0 is zoomed in to twice normal size. 0.5 is zoomed out to half normal size
/// </summary>
    double GetState_ZoomFactor();

}
}
