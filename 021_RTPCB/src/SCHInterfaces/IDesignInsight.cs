/*
 * Declares an IUnknown-based COM interface of five parameterless void methods; slots follow
 * declaration order, and the name suffixes 0 to 4 match each method's position.
 */
#pragma warning disable 1591

namespace SCHInterfaces
{
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.GuidAttribute("D13171CB-7628-44ED-867E-628758EEA467")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDesignInsight
    {
        void DoNotUse_ShowPreviewInsight_0();

        void DoNotUse_ShowTextInsight_1();

        void DoNotUse_ShowHyperlinkInsight_2();

        void DoNotUse_CancelInsight_3();

        void DoNotUse_Handle_MouseMove_4();
    }
}
