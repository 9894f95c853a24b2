/*
 * Orders filter values so selected ones come before unselected ones, and sorts within each group
 * with the injected comparer.
 */
using System.Collections.Generic;

namespace Melnotro.Edp.Search.Common.View.ViewModels.Filters.Comparers
{
    public class FilterGeneralComparer : IComparer<ParameterFilterValueViewModel>
    {
        private readonly IComparer<ParameterFilterValueViewModel> subComparer;

        public FilterGeneralComparer(IComparer<ParameterFilterValueViewModel> subComparer)
        {
            this.subComparer = subComparer;
        }
        public int Compare(ParameterFilterValueViewModel x, ParameterFilterValueViewModel y)
        {
            // Reversing the operands puts selected first: x selected, y not gives
            // false.CompareTo(true) = -1, so x sorts ahead.
            return x.IsSelected == y.IsSelected
                ? subComparer.Compare(x, y)
                : y.IsSelected.CompareTo(x.IsSelected);
        }
    }
}
