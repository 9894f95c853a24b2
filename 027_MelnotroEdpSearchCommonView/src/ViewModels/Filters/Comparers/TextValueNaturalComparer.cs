/*
 * Orders filter values by display text through NaturalStringComparer; a null item passes a null
 * string through to that comparer.
 */
using System.Collections.Generic;
using Melnotro.Edp.Search.Common.Interfaces.Sorting;

namespace Melnotro.Edp.Search.Common.View.ViewModels.Filters.Comparers
{
    internal class TextValueNaturalComparer : IComparer<ParameterFilterValueViewModel>
    {
        private readonly NaturalStringComparer comparer = new NaturalStringComparer();

        public int Compare(ParameterFilterValueViewModel x, ParameterFilterValueViewModel y)
        {
            return this.comparer.Compare(x?.DisplayValue, y?.DisplayValue);
        }
    }
}
