/*
 * Declares the IUnknown-based COM contract for a wave legend: its object handle and bounding
 * rectangle, the plot that owns it, the index of its top wave, its up and down scroll arrows, and
 * a count of the waves it can show. Callers reach each member by vtable slot, so the declaration
 * order is binding.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SDFInterfaces
{
    [Guid("853E0318-785D-4F45-BB0C-F6F6C3DF05DE")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IWaveLegend : IPrimitive, IObjectInterface
    {
        IntPtr GetProperty_IObjectHandle();
        /// <summary>
        /// Takes and returns nothing but holds a vtable slot; removing it would move BoundingRect
        /// and every later member down by one.
        /// </summary>
        void DoNotUse_GetProperty_ViewablePrimitiveId_0();
        void SetProperty_BoundingRect(rt_basic.TRect argValue);
        rt_basic.TRect GetProperty_BoundingRect();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPlot GetProperty_ParentPlot();
        int GetProperty_TopWaveIndex();
        void SetProperty_TopWaveIndex(int argValue);
        [return: MarshalAs(UnmanagedType.Interface)]
        IScrollArrow GetProperty_UpArrow();
        [return: MarshalAs(UnmanagedType.Interface)]
        IScrollArrow GetProperty_DownArrow();
        /// <summary>
        /// The wave list comes in as a COM interface pointer, and the count is computed by the
        /// implementing object.
        /// </summary>
        int GetVisibleWavesCount([MarshalAs(UnmanagedType.Interface)] IPlottedWaveList argWavesList);
    }
}
