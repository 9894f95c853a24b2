/*
 * Declares a COM-visible, IUnknown-based interface with three parameterless void methods whose
 * declaration order fixes their vtable slots.
 */
using System;
using System.Runtime.InteropServices;
using Rt_Schematic;
using rt_basic;
using RT_SchDataModel;
namespace SCHInterfaces
{
    [ComVisible(true), Guid("80AB21A5-DB5B-450F-A162-456F8D6D197A"),
InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchObjectHighlighter
    {
        void DoNotUse_ClearHighlighting_0();
        void DoNotUse_BrowseObjectOnDocument_1();
        void DoNotUse_BrowseNetListOnDocument_2();
    }
}
