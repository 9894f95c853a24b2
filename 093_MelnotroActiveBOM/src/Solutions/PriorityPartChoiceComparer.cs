/*
 * Provides cached, lazily built comparers for ordering part choices, from best to worst. Default
 * orders by lower numeric RiskLevel first, then by ComparePartChoices. DefaultNoBest does the same
 * but counts Best as Ok, so a choice's Best marking does not move it. Priority sorts by the stored
 * priority. SupplierIndex orders by risk level with Best counted as Ok, then by supplier index,
 * and breaks ties with Default.
 */
using System;
using System.Collections.Generic;

namespace Melnotro.ActiveBOM.Solutions
{
    public static class PriorityPartChoiceComparer
    {
        private static readonly Lazy<IComparer<IPriorityPartChoice>> defaultComparer =
            new Lazy<IComparer<IPriorityPartChoice>>(GetDefaultComparer);

        private static readonly Lazy<IComparer<IPriorityPartChoice>> defaultNoBestComparer =
            new Lazy<IComparer<IPriorityPartChoice>>(GetDefaultNoBestComparer);

        private static readonly Lazy<IComparer<IPriorityPartChoice>> priorityComparer =
            new Lazy<IComparer<IPriorityPartChoice>>(GetPriorityComparer);

        private static readonly Lazy<IComparer<IPriorityPartChoice>> supplierIndexComparer =
            new Lazy<IComparer<IPriorityPartChoice>>(GetSupplierIndexComparer);

        public static IComparer<IPriorityPartChoice> Default => defaultComparer.Value;
        public static IComparer<IPriorityPartChoice> DefaultNoBest => defaultNoBestComparer.Value;
        public static IComparer<IPriorityPartChoice> Priority => priorityComparer.Value;
        public static IComparer<IPriorityPartChoice> SupplierIndex => supplierIndexComparer.Value;

        private static IComparer<IPriorityPartChoice> GetDefaultComparer()
        {
            Comparison<IPriorityPartChoice> cmp = (x, y) => {
                var c = (int) x.RiskLevel - (int) y.RiskLevel;
                return c == 0 ? ComparePartChoices(x, y) : c;
            };
            return Comparer<IPriorityPartChoice>.Create(cmp);
        }

        private static IComparer<IPriorityPartChoice> GetDefaultNoBestComparer()
        {
            Comparison<IPriorityPartChoice> cmp = (x, y) => {
                var c = (int) x.RiskLevel.NoBest() - (int) y.RiskLevel.NoBest();
                return c == 0 ? ComparePartChoices(x, y) : c;
            };
            return Comparer<IPriorityPartChoice>.Create(cmp);
        }

        private static IComparer<IPriorityPartChoice> GetPriorityComparer()
        {
            // The uint difference wraps around and the cast back to int restores the sign for
            // ordinary values: priorities 2 and 5 give 4294967293, which casts to -3.
            Comparison<IPriorityPartChoice> cmp = (x, y) => (int) (x.Priority - y.Priority);
            return Comparer<IPriorityPartChoice>.Create(cmp);
        }

        private static IComparer<IPriorityPartChoice> GetSupplierIndexComparer()
        {
            Comparison<IPriorityPartChoice> cmp = (x, y) => {
                var c = (int) x.RiskLevel.NoBest() - (int) y.RiskLevel.NoBest();
                if (c != 0) {
                    return c;
                }

                c = x.SupplierIndex - y.SupplierIndex;
                // Ties on supplier index fall back to Default, which does compare the true risk
                // level, so Best wins only among equal-index choices.
                return c != 0 ? c : Default.Compare(x, y);
            };
            return Comparer<IPriorityPartChoice>.Create(cmp);
        }

        /// <summary>
        /// Lower order price comes first, then lower order quantity, then more available stock. A
        /// price or quantity of zero becomes the maximum value and sorts last: prices 0 and 10 give
        /// MaxValue - 10 &gt; 0. Math.Sign keeps small double differences from truncating to 0.
        /// After ZeroToMax both quantities are positive, so their difference cannot overflow.
        /// </summary>
        private static int ComparePartChoices(IPriorityPartChoice x, IPriorityPartChoice y)
        {
            var c = Math.Sign(x.OrderPrice.ZeroToMax() - y.OrderPrice.ZeroToMax());
            if (c != 0) {
                return c;
            }

            c = x.OrderQuantity.ZeroToMax() - y.OrderQuantity.ZeroToMax();
            if (c != 0) {
                return c;
            }

            c = y.AvailableQuantity - x.AvailableQuantity;
            return c;
        }
    }
}
