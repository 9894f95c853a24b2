using System;
using System.Runtime.InteropServices;

// Host types of Rt_Util that the parts refer to; members are those the code calls.
namespace Rt_Util
{
    public enum TBusKind
    {
        eBusKind_Generic = 0,
        eBusKind_HigherOrder = 1,
        eBusKind_LowerOrder = 2,
        eBusKind_Unknown = 3,
        // Names the callers use for these members.
        TBK_Alpha = 4,
        TBK_Numeric = 5,
        TBK_Undefined = 6,
        eBusASC = 7,
        eBusAscending = 8,
        eBusKind_Unrolled = 9,
        eBusKind_Vector = 10,
        eMaxMin = 11,
        eMinMax = 12,
        eNeitherWay = 13,
        eNoBus = 14,
        eTBusInvalid = 15,
        eTBusKindDown = 16,
        eTBusKindUp = 17,
        eTBusNotABus = 18,
    }

    public enum TPaintColorMode
    {
        ePCM_BlackAndWhite = 0,
        ePCM_Color = 1,
        ePCM_Monochromatic = 2,
        ePaintColorMode_Highlight = 3,
        ePaintColorMode_Monochrome = 4,
        ePaintColorMode_Standard = 5,
    }

    public enum TMeasureUnit
    {
    }

}
