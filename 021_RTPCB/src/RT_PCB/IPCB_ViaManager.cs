/*
 * Declares a COM service that inspects a via given as IPCB_Primitive. It reports whether the via
 * is a micro via or part of a stacked via, which layers or layer indices it spans, and its
 * TViaType. The via type can also be worked out from a layer stack, low and high layers and a
 * drill pair type without any primitive.
 */
using System.Runtime.InteropServices;

namespace RT_PCB
{
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [Guid("DCDED032-3147-49DD-94E4-AE899044EDC9")]
  public interface IPCB_ViaManager
  {
    [return: MarshalAs(UnmanagedType.I1)]
    bool IsMicroVia([In] [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argViaPrim);

    [return: MarshalAs(UnmanagedType.I1)]
    bool IsPartOfStackedVia([In] [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argViaPrim);

    /// <summary>
    /// Start and stop layers come back through out parameters and the one-byte bool return reports
    /// the result. argStackedViaSpan is passed in as a one-byte bool, and GetViaSpan below takes
    /// the same flag but returns int layer indices instead.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetViaLayers([In] [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argViaPrim, [MarshalAs(UnmanagedType.Interface)] out IPCB_LayerObject argStartLayer, [MarshalAs(UnmanagedType.Interface)] out IPCB_LayerObject argStopLayer, [MarshalAs(UnmanagedType.I1)] bool argStackedViaSpan);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetViaSpan([In] [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argViaPrim, out int argStartLayerIndex, out int argStopLayerIndex, [MarshalAs(UnmanagedType.I1)] bool argStackedViaSpan);

    TViaType GetViaTypeFromLayers([In] [MarshalAs(UnmanagedType.Interface)] IPCB_LayerStackBase argLayerStack, Basic.TV7_Layer argLowLayer, Basic.TV7_Layer argHighLayer, TDrillLayerPairType argDrillLayerPairType);

    TViaType GetViaType([In] [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argViaPrim);
  }
}
