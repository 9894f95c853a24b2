/*
 * Orders find-similar filters by weight. Filters with a chosen accuracy come first, in the order
 * Same, Similar, Different. Any filters follow, split into well-known names, then most-relevant
 * ones, then the rest. Filters of equal weight are ordered by DisplayName with ordinal comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.FindSimilarComponents
{
    class TechnicalFiltersComparer : IComparer<ParameterFilterViewModel>
    {
        // these first fields always go on top for comparison
        private static readonly string[] TopNames = new[]
        {
            "Value",
            "Cap",
            "Res",
            "Case",
            "Tolerance",
            "Voltage",
            "Packaging",
            "Package",
            "TCR",
            "PCG",
            "Pkg",
            "ESR",
            "Temp",
            "Part",
            "Power"
        };

        private int GetWeight(ParameterFilterViewModel filter)
        {
            switch (filter.SearchAccuracy)
            {
                case SearchAccuracy.Same:
                    return 1;
                case SearchAccuracy.Similar:
                    return 2;
                case SearchAccuracy.Different:
                    return 3;
                case SearchAccuracy.Any:
                    {
                        // Weights 4 to 6 apply only to Any filters, so a Same filter named
                        // 'Tolerance' still weighs 1 and sorts above every Any filter.
                        if (this.IsTop(filter))
                        {
                            return 4;
                        }
                        if (filter.IsMostRelevant)
                        {
                            return 5;
                        }
                        return 6;
                    }
                default:
                    // Thrown for a SearchAccuracy value outside the four handled cases.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private bool IsTop(ParameterFilterViewModel filter)
        {
            // This is a prefix match that ignores case, so 'Capacitance' and 'Resistance' count as
            // top names through 'Cap' and 'Res'.
            return TopNames.Any(x => filter.Name.StartsWith(x, StringComparison.InvariantCultureIgnoreCase));
        }

        public int Compare(ParameterFilterViewModel x, ParameterFilterViewModel y)
        {
            int xWeight = this.GetWeight(x);
            int yWeight = this.GetWeight(y);

            if (xWeight != yWeight)
            {
                return xWeight.CompareTo(yWeight);
            }

            return string.Compare(x?.DisplayName, y?.DisplayName, StringComparison.Ordinal);
        }
    }
}
