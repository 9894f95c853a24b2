/*
 * Returns the two ends of a bus range for a WideSignalContext. Undefined and numeric kinds give 0
 * for both ends. Alpha gives 0 then Width-1, and any other kind gives Width-1 then 0. With width
 * 8, alpha spans 0 to 7 and the other kinds 7 to 0.
 */
using Melnotro.Sch.SignalCreator.Model;
using Rt_Util;

namespace Melnotro.Sch.Compilation.AdaptersUtils
{
    public static class NetBaseAdapterUtils
    {
        public static int GetBusRangeValue1(WideSignalContext signalContext)
        {
            switch (signalContext.Kind)
            {
                case TBusKind.TBK_Undefined:
                case TBusKind.TBK_Numeric:
                    return 0;

                case TBusKind.TBK_Alpha:
                    return 0;

                default:
                    return signalContext.Width - 1;
            }

        }

        public static int GetBusRangeValue2(WideSignalContext signalContext)
        {
            switch (signalContext.Kind)
            {
                case TBusKind.TBK_Undefined:
                case TBusKind.TBK_Numeric:
                    return 0;
                case TBusKind.TBK_Alpha:
                    return signalContext.Width - 1;

                default:
                    return 0;
            }

        }
    }
}
