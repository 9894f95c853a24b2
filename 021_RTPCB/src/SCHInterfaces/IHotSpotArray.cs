using System;
using System.Runtime.InteropServices;
using rt_basic;
using RT_SafeInterfaceList;

namespace SCHInterfaces
{
    /// <summary>
    ///  Hot spot container that gets used e.g. when moving an object.
    ///  The Hot spots are at the pin spots and vertices of the graphical object.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("AFF9C569-B81D-4955-AFC0-A46C753D6147")]
    public interface IHotSpotArray {
        /// <summary>
        /// The interface derives directly from IUnknown, so callers bind to methods by their
        /// position in this declaration. Reordering or inserting members breaks already-compiled
        /// clients, so new members go at the end.
        /// </summary>
        void AddObjectHotSpots([In] [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argObject);
        void AddObjectHotSpots_OnlyElectrical([In] [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argnObject);
        void AddObjectHotSpots_NoBusObject([In] [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argnObject);
        void AddObjectHotSpots_OnlyBusObject([In] [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argnObject);
        void AddObjectHotSpots_OnlyHarnessObject([In] [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argnObject);

        void Reset();
        void RemoveRedundantLocations();

        int GetState_Count();
        TLocation GetState_HotSpot(int argIndex);

        void AddSingleLocation(TLocation argLocation);

        /// <summary>
        /// Add a new hotspot line given the end points. Also specify a valid graphical object.
        /// end point positions are defined as TLocation values and then they are converted to TRect and stored as bounds of hotspot lines.
        /// </summary>
        void AddLine(TLocation argL1, TLocation argL2, [In] [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);

        /// <summary>
        /// The list is passed as a COM interface pointer, and the objects at the line with this
        /// index are added to it.
        /// </summary>
        void AddObjectsAtHotSpotLine(int argIndex, [MarshalAs(UnmanagedType.Interface)]  ISafeInterfaceList argObjectsList);

        // Hot spot line functions
        int GetState_LineCount();
        THotSpotLine GetState_HotSpotLine(int argIndex);
        /// <summary>
        /// The bool is marshalled as a single byte. The default four-byte BOOL would not match the
        /// result the other side returns.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ClosestHotSpotToLocation([In] TLocation argSourceLocation, ref TLocation argTargetLocation);
        /// <summary>
        /// The target location is passed by ref and is meant to be read only after a true result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ClosestGriddedHotSpot([In] TLocation argSourceLocation, int argGridSize, ref TLocation argTargetLocation);
        void SetState_HotSpot(int argIndex, [In] TLocation argValue);
        /// <summary>
        /// The objects at the hot spot with this index are added to the caller's list, in the same
        /// way as for hot spot lines.
        /// </summary>
        void AddObjectsAtHotSpot(int argIndex, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argObjectsList);
        [return: MarshalAs(UnmanagedType.Interface)]
        ISafeInterfaceList GetState_HotSpotObjects(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        ISafeInterfaceList GetState_HotSpotLineObjects(int argIndex);
        void MoveBy(int argX, int argY);
    }
}
