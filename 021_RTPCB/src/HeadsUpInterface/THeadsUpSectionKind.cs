/*
 * Enumerates ten heads-up section kinds numbered 0 to 9 on a byte base, so each value is stored
 * and marshaled as a single byte.
 */
namespace HeadsUpInterface
{
    public enum THeadsUpSectionKind : byte
    {
        huskLocation = 0,
        huskDelta = 1,
        huskCurrentLayer = 2,
        huskSnapGrid = 3,
        huskObjectSummary = 4,
        huskShortcuts = 5,
        huskViolations = 6,
        huskNets = 7,
        huskComponents = 8,
        huskPrimitives = 9,
    }
}
