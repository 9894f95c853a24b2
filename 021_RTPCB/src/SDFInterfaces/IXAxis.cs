/*
 * Declares the COM contract for an X axis: its handle and bounding rectangle, the owning chart,
 * and a parent plot that can be read and written. Calls bind by vtable slot in the order declared.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SDFInterfaces
{
    [Guid("F65627B3-73EE-43F9-9535-F97FBEDB932A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IXAxis : IAxis, IPrimitive, IObjectInterface
    {
        IntPtr GetProperty_IObjectHandle();
        void DoNotUse_GetProperty_ViewablePrimitiveId_0();
        void SetProperty_BoundingRect(rt_basic.TRect argValue);
        rt_basic.TRect GetProperty_BoundingRect();
        [return: MarshalAs(UnmanagedType.Interface)]
        IChart GetProperty_ParentChartInterface();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPlot GetProperty_ParentPlot();
        /// <summary>
        /// The plot is passed as an interface pointer, and it is what GetProperty_ParentPlot
        /// returns.
        /// </summary>
        void SetProperty_ParentPlot([MarshalAs(UnmanagedType.Interface)] IPlot argValue);
    }
}
