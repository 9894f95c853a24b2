/*
 * Orders filter values by DigitalValue ascending, treating a null item or a null number as zero.
 */
using System.Collections.Generic;

namespace Melnotro.Edp.Search.Common.View.ViewModels.Filters.Comparers
{
    internal class DigitalFilterValueComparer : IComparer<ParameterFilterValueViewModel>
    {
        public int Compare(ParameterFilterValueViewModel x, ParameterFilterValueViewModel y)
        {
            return (x?.DigitalValue ?? 0).CompareTo(y?.DigitalValue ?? 0);
        }
    }
}
