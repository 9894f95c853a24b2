/*
 * Orders a sequence with the comparer given at construction, in one of three layouts picked by
 * OrderMethod: ascending, descending, or ascending with each neighbouring pair swapped. The last
 * two both start from the ascending sort.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Comparers
{
    internal class ObjectSorter<T>
    {
        private readonly IComparer<T> defaultComparer;

        internal ObjectSorter(IComparer<T> defaultComparer)
        {
            this.defaultComparer = defaultComparer;
        }

        internal IEnumerable<T> Sort(IEnumerable<T> sequence, OrderMethod method)
        {
            // A null sequence gives back null, not an empty sequence.
            if (sequence == null)
            {
                return null;
            }

            switch (method)
            {
                case OrderMethod.Direct:
                    return DirectSort(sequence);

                case OrderMethod.Reverse:
                    return ReverseSort(sequence);

                case OrderMethod.OddEvenSwap:
                    return OddEvenSwapSort(sequence);

                default:
                    // An OrderMethod value with no case here throws, so each new member needs its
                    // own branch.
                    throw new NotImplementedException($"{method}");
            }
        }

        private IEnumerable<T> DirectSort(IEnumerable<T> sequence)
        {
            return sequence.OrderBy(obj => obj, defaultComparer);
        }

        private IEnumerable<T> ReverseSort(IEnumerable<T> sequence)
        {
            // Reversing the stable ascending sort puts items that compare equal in reverse input
            // order.
            return DirectSort(sequence).Reverse();
        }

        private IEnumerable<T> OddEvenSwapSort(IEnumerable<T> sequence)
        {
            var array = DirectSort(sequence).ToArray();
            var count = array.Length;

            // Even-indexed items will have odd position, odd-indexed - even
            for (int i = 1; i < count; i += 2)
            {
                // Swaps positions 0-1, 2-3 and so on: sorted [a, b, c, d, e] becomes [b, a, d, c,
                // e]; an odd count leaves the last item in place.
                var temp = array[i];
                array[i] = array[i - 1];
                array[i - 1] = temp;
            }

            return array;
        }
    }
}
