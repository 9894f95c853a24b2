/*
 * Orders solutions from most to least preferred. Higher rank comes first, taken from Rank when it
 * is positive and otherwise from VaultRank, or 0. For example, Rank 0 with VaultRank 3 against
 * Rank 5 gives 5 - 3 = 2, so the Rank 5 solution leads. Then solutions with part choices come
 * before those without. After that, the first part choices of each decide.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.BOM;

namespace Melnotro.ActiveBOM.Solutions
{
    public static class PrioritySolutionComparer
    {
        private static readonly Lazy<IComparer<IPrioritySolution>> defaultComparer =
            new Lazy<IComparer<IPrioritySolution>>(GetDefaultComparer);

        public static IComparer<IPrioritySolution> Default => defaultComparer.Value;

        private static IComparer<IPrioritySolution> GetDefaultComparer()
        {
            Comparison<IPrioritySolution> cmp = (x, y) => {
                var rankDiff = (y.Solution.Rank <= 0 ? y.Solution.VaultRank ?? 0 : (int) y.Solution.Rank)
                               - (x.Solution.Rank <= 0 ? x.Solution.VaultRank ?? 0 : (int) x.Solution.Rank);
                if (rankDiff != 0) {
                    return rankDiff;
                }

                var partChoicesDiff = y.PartChoices.Any().ToInt() - x.PartChoices.Any().ToInt();
                if (partChoicesDiff != 0) {
                    return partChoicesDiff;
                }

                var xPartChoice = x.PartChoices.FirstOrDefault();
                var yPartChoice = y.PartChoices.FirstOrDefault();
                // Reference comparison; it also covers both solutions lacking part choices, where
                // both values are null.
                if (xPartChoice == yPartChoice) {
                    return 0;
                }

                if (xPartChoice == null) {
                    return -1;
                }

                if (yPartChoice == null) {
                    return 1;
                }

                // NoBest is used so the Best marking does not outweigh price and quantity between
                // solutions.
                return PriorityPartChoiceComparer.DefaultNoBest.Compare(xPartChoice, yPartChoice);
            };
            return Comparer<IPrioritySolution>.Create(cmp);
        }
    }
}
