/*
 * Maps each TdiTckDriver value to the matching TCK pin usage, so Tckc becomes PinUsage.TCKc.
 */
using System;

namespace MELMELIA.PinMap
{
    public static class TdiTckDriverExtensions
    {
        public static PinUsage ToUsage(this TdiTckDriver tckDriver)
        {
            switch (tckDriver)
            {
                case TdiTckDriver.Tck:
                    return PinUsage.TCK;
                case TdiTckDriver.Tckb:
                    return PinUsage.TCKb;
                case TdiTckDriver.Tckc:
                    return PinUsage.TCKc;
                case TdiTckDriver.Tckd:
                    return PinUsage.TCKd;
                // Any other value, including an undefined integer cast to the enum, throws an
                // ArgumentException naming the value.
                default:
                    throw new ArgumentException($"Cannot convert {tckDriver} to {nameof(PinUsage)}");
            }
        }
    }
}
