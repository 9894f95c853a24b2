/*
 * Maps each TdiTmsDriver value to the matching TMS pin usage, so Tmsb becomes PinUsage.TMSb.
 */
using System;

namespace MELMELIA.PinMap
{
    public static class TdiTmsDriverExtensions
    {
        public static PinUsage ToUsage(this TdiTmsDriver tmsDriver)
        {
            switch (tmsDriver)
            {
                case TdiTmsDriver.Tms:
                    return PinUsage.TMS;
                case TdiTmsDriver.Tmsb:
                    return PinUsage.TMSb;
                case TdiTmsDriver.Tmsc:
                    return PinUsage.TMSc;
                case TdiTmsDriver.Tmsd:
                    return PinUsage.TMSd;
                // Any other value, including an undefined integer cast to the enum, throws an
                // ArgumentException naming the value.
                default:
                    throw new ArgumentException($"Cannot convert {tmsDriver} to {nameof(PinUsage)}");
            }
        }
    }
}
