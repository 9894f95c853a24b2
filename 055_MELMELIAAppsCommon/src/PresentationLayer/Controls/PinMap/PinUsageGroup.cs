/*
 * Classifies a pin as TDI, TDO, TMS, TCK, some other use, or none.
 */
namespace MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap
{
    enum PinUsageGroup
    {
        None,
        TDI,
        TDO,
        TMS,
        TCK,
        Other
    }
}
