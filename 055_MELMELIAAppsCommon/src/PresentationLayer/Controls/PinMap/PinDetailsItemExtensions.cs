/*
 * Reports whether any bit of the given flag is present in the combined value.
 */
namespace MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap
{
    static class PinDetailsItemExtensions
    {
        public static bool IsSet(this PinDetailsItem flags, PinDetailsItem flag)
        {
            return (flags & flag) != 0;
        }
    }
}
