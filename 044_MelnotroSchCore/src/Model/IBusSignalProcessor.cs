/*
 * Defines result codes for bus signal handling. One enum classifies a content check against a bus
 * prefix and index range, and the other names each way a bracketed range string can fail parsing;
 * eOk shares eSuccess's value.
 */
namespace Melnotro.Sch.Core.Model
{
    public enum BusSignalsContentCheckResult
    {
        eIsBusSignal,
        eEmptyPrefix,
        eEmptyIndex,
        eInvalidIndexFormat,
        eBusPrefixDoesNotMatch,
        eIndexOutOfRange
    }

    public enum BusSignalParseResult
    {
        eSuccess,
        // Name the callers use for this member.
        eOk = eSuccess,
        eNotABusSignal,
        eLeftBracketMissing,
        eRightBracketMissing,
        eRightBracketIsNotLastChar,
        eRangeOperatorMissing,
        eEmptyLeftRangeString,
        eNegativeLeftRange,
        eEmptyRightRangeString,
        eNegativeRightRange
    }
}
