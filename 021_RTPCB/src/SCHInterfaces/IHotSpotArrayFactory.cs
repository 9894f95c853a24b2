using System.Runtime.InteropServices;

namespace SCHInterfaces {
    /// <summary>
    ///  Factory interface to be used for HotSpotArray() function.
    ///  The Hot spots are at the pin spots and vertices of the graphical object.
    ///  When we move an electrical object, we want to snap it to pins of other objects.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("B422E1E1-DE59-491D-ABB2-859CF6B942FE")]
    public interface IHotSpotArrayFactory {
        /// <summary>
        /// Slot order is fixed by the IUnknown layout, as in IHotSpotArray. Append new factory
        /// methods after the last one and keep this Guid, so existing callers still resolve the
        /// same slots.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IHotSpotArray CreateHotSpotArray();

        // These methods must be used if you need a good HotSpotArray
        // Factory functions
        [return: MarshalAs(UnmanagedType.Interface)]
        IHotSpotArray HotSpotArray_WholeDocument();
        [return: MarshalAs(UnmanagedType.Interface)]
        IHotSpotArray HotSpotArray_Object();
        [return: MarshalAs(UnmanagedType.Interface)]
        IHotSpotArray HotSpotArray_HighlightedHotSpots();
        [return: MarshalAs(UnmanagedType.Interface)]
        IHotSpotArray HotSpotArray_HighlightedLineSpots();
        [return: MarshalAs(UnmanagedType.Interface)]
        IHotSpotArray HotSpotArray_HighlightedGridSpots();
        [return: MarshalAs(UnmanagedType.Interface)]
        IHotSpotArray HotSpotArray_MainHotSpots();
    }
}
