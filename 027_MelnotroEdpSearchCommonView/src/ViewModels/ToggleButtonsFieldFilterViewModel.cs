/*
 * Filter group shown as toggle buttons. GetSelected copies the group, keeps only the selected
 * values from the flat list and marks the copy as not a range. The sort order is picked once from
 * the values: if any display value is "yes", ignoring case, a yes/no comparer is used, otherwise a
 * natural text comparer. The chosen comparer is cached on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.Search.Common.View.ViewModels.Filters.Comparers;

namespace Melnotro.Edp.Search.Common.View.ViewModels
{
    public sealed class ToggleButtonsFieldFilterViewModel : ParameterFilterGroupViewModel
    {
        private IComparer<ParameterFilterValueViewModel> valuesComparer;

        public ToggleButtonsFieldFilterViewModel(string id, string name, bool isMostRelevant, IList<ParameterFilterValueViewModel> values, FilterGroup group, SearchTextViewModel searchTextViewModel, ParameterFiltersViewModel parentViewModel) : base(id, name, isMostRelevant,values, group, searchTextViewModel, parentViewModel)
        {
        }

        #region Overrides of GroupedFilterViewModel

        public override FilterGroup GetSelected()
        {
            // The query is deferred, so IsSelected is read when the values are enumerated, and the
            // Cast throws if a selected value is not a ParameterFilterValue.
            var selectedValues = GetFlatList().Where(v => v.IsSelected).Select(v => v.Value);
            var filterGroup = Group.Copy();
            filterGroup.Values = selectedValues.Cast<ParameterFilterValue>();
            filterGroup.IsRange = false;
            return filterGroup;
        }

        #endregion

        /// <summary>
        /// The values are checked only on first access; later changes to Values do not re-pick the
        /// comparer.
        /// </summary>
        protected override IComparer<ParameterFilterValueViewModel> ValuesComparer =>
            valuesComparer ?? (valuesComparer = CreateComparer(Values));

        private static IComparer<ParameterFilterValueViewModel> CreateComparer(IEnumerable<ParameterFilterValueViewModel> values)
        {
            IComparer<ParameterFilterValueViewModel> comparer;
            if (IsYesNoFilter(values))
            {
                comparer = new YesNoComparer();
            }
            else
            {             
                comparer = new TextValueNaturalComparer();
            }

            return comparer;
        }

        private static bool IsYesNoFilter(IEnumerable<ParameterFilterValueViewModel> values)
        {
            // One "yes" in any casing is enough to switch the whole group to yes/no ordering.
            return values.Any(x => x.DisplayValue.Equals("yes", StringComparison.OrdinalIgnoreCase));
        }

        internal class YesNoComparer : IComparer<ParameterFilterValueViewModel>
        {
            protected internal const string YesWord = "yes";
            protected internal const string NoWord = "no";

            #region Implementation of IComparer<in ParameterFilterValueViewModel>

            /// <summary>
            /// Example: "Maybe", "No" and "yes" get weights 3, 2 and 1 and sort as yes, No, Maybe.
            /// Equal weights fall back to an ordinal comparison of the display values.
            /// </summary>
            public int Compare(ParameterFilterValueViewModel x, ParameterFilterValueViewModel y)
            {
                var xWeight = GetWeight(x);
                var yWeight = GetWeight(y);
                if (xWeight == yWeight)
                {
                    return string.Compare(x?.DisplayValue, y?.DisplayValue, StringComparison.Ordinal);
                }

                return xWeight.CompareTo(yWeight);
            }

            #endregion

            /// <summary>
            /// A null value or display value gets the last weight, 3.
            /// </summary>
            private int GetWeight(ParameterFilterValueViewModel value)
            {
                if (string.Equals(value?.DisplayValue, YesWord, StringComparison.OrdinalIgnoreCase))
                {
                    return 1;
                }

                if (string.Equals(value?.DisplayValue, NoWord, StringComparison.OrdinalIgnoreCase))
                {
                    return 2;
                }
                return 3;
            }

        }
    }
}
