/*
 * Defines bit flags for the sides, where eHorizontal, eVertical and eAny are unions; for example,
 * eAny is 1|2|4|8, which equals 15.
 */
using System;

namespace Melnotro.Sch.Core.Router
{
    [Flags]
    public enum Orientations
    {
        eNone = 0,
        eLeft = 1,
        eRight = 2,
        eTop = 4,
        eBottom = 8,
        eHorizontal = eLeft | eRight,
        eVertical = eTop | eBottom,
        eAny = eLeft | eRight | eTop | eBottom
    }
}
