/*
 * Holds two millisecond timings: a 250 ms period and a 1200 ms delay.
 */
namespace HeadsUpInterface
{
    public class Consts
    {
        public const int cPeriod_250ms = 250;

        public const int cDefaultDelayBeforeShowingHeadsup_ms = 1200;
    }
}
