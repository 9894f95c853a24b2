/*
 * Declares a COM view of via data used in routing: drill layer pair, template, via and hole sizes,
 * layer stack, rule, title, high and low layers, pair type and via type. Only the template, via
 * size and hole size have setters.
 */
using System.Runtime.InteropServices;

namespace RT_PCB
{
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [Guid("9DE50BC7-4B73-4D40-89A6-B4EED227A529")]
  public interface IPCB_ViaRoutingDataInfo
  {
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_DrillLayerPair GetState_DrillLayerPair();

    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_PadViaTemplate GetState_Template();

    int GetState_ViaSize();

    int GetState_ViaSizeOnLayer(Basic.TV7_Layer argLayer);

    int GetState_HoleSize();

    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerStack GetState_LayerStack();

    void SetState_Template([MarshalAs(UnmanagedType.Interface)] IPCB_PadViaTemplate argValue);

    void SetState_ViaSize(int argValue);

    void SetState_HoleSize(int argValue);

    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_RoutingViaStyleRule GetState_Rule();

    /// <summary>
    /// BStr states the default string marshaling explicitly; the runtime copies the BSTR into a
    /// managed string and frees it.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_Title();

    Basic.TV7_Layer GetState_HighLayer();

    Basic.TV7_Layer GetState_LowLayer();

    TDrillLayerPairType GetState_PairType();

    TViaType GetState_ViaType();
  }
}
