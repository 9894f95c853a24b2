/*
 * Combinable bit-flag search filters; for example, InStock | Rohs gives 3.
 */
using System;

namespace PartSource.Interface.Data
{
    [Flags]
    public enum PartItemFilter
    {
        None = 0x0,
        InStock = 0x1,
        Rohs = 0x2,
        LeadFree = 0x4,
    }
}
