/*
 * Compares pin record statuses by fixed weights, so lower weights come first: WarningRed,
 * WarningYellow, ToLeft, ToRight, Ignore, Ok, then None.
 */
using System.Collections.Generic;

namespace FPGA.PinMapper.ViewModel.Comparers
{
    internal static class PinRecordStatusComparer
    {
        internal static int Compare(PinRecordStatus value1, PinRecordStatus value2, bool isAscendingSortOrder)
        {
            if (Equals(value1, value2))
            {
                return 0;
            }

            // A status missing from weights makes the indexer throw KeyNotFoundException.
            var weight1 = weights[value1];
            var weight2 = weights[value2];
            return weight1.CompareTo(weight2);
        }

        private static readonly Dictionary<PinRecordStatus, int> weights = new Dictionary<PinRecordStatus, int>
        {
            {PinRecordStatus.WarningRed, 100},
            {PinRecordStatus.WarningYellow, 200},
            {PinRecordStatus.ToLeft, 300},
            {PinRecordStatus.ToRight, 400},
            {PinRecordStatus.Ignore, 500},
            {PinRecordStatus.Ok , 600},
            {PinRecordStatus.None, 900}
        };
    }
}
