/*
 * Orders parameter filter groups by trying a fixed list of rule functions in turn: favourites,
 * favourite timestamp, groups with a selection, the component-type group for database searches,
 * top-relevant names, and finally total result count with name. A rule returns null when it cannot
 * decide, or else a sign. The first non-null, non-zero result wins. The non-generic Compare lets
 * the same object serve APIs that take a plain IComparer, with an IComparable fallback for other
 * objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.Search.Common.View.ViewModels;
using Melnotro.Edp.ComponentSearch.ServerWrapper.Utils;
using Melnotro.Edp.ComponentSearch.Interfaces;

namespace Melnotro.Edp.ComponentSearch.View.Utils
{
    public class FilterGroupComparer : IComparer<ParameterFilterGroupViewModel>, IComparer
    {
        private readonly SearchSourceType currentSearchSourceType;
        private readonly Func<ParameterFilterGroupViewModel, ParameterFilterGroupViewModel, int?>[] compareFuncs;
        public FilterGroupComparer(SearchSourceType searchSourceType)
        {
            this.currentSearchSourceType = searchSourceType;
            // Array order is the priority order: moving an entry changes which rule decides first.
            compareFuncs = new Func<ParameterFilterGroupViewModel, ParameterFilterGroupViewModel, int?>[]
           {
                               CompareIsFavorite,
                               CompareIsFavoriteTimeStamp,
                               CompareIsSelected,
                               CompareIsComponentTypeGroup,
                               CompareIsTopRelevant,
                               CompareFacetCount
           };
        }

        /// <summary>
        /// When both groups have a selection this returns 0, which Compare treats the same as null,
        /// so the next rule decides.
        /// </summary>
        private int? CompareIsSelected(ParameterFilterGroupViewModel x, ParameterFilterGroupViewModel y)
        {
            if (x.HasSelected && y.HasSelected)
            {
                return 0;
            }
            if (x.HasSelected)
            {
                return -1;
            }
            if (y.HasSelected)
            {
                return 1;
            }
            return null;
        }

        private int? CompareIsFavorite(ParameterFilterGroupViewModel x, ParameterFilterGroupViewModel y)
        {
            if (x.IsFavorite && y.IsFavorite)
            {
                return 0;
            }
            if (x.IsFavorite)
            {
                return -1;
            }
            if (y.IsFavorite)
            {
                return 1;
            }
            return null;
        }

        /// <summary>
        /// This rule decides only when favourite filters are enabled on both groups and both are
        /// favourites; the smaller timestamp then sorts first.
        /// </summary>
        private int? CompareIsFavoriteTimeStamp(ParameterFilterGroupViewModel x, ParameterFilterGroupViewModel y)
        {
			if (!x.IsFavoriteFiltersEnabled || !y.IsFavoriteFiltersEnabled || !x.IsFavorite || !y.IsFavorite)
			{
				return null;
			}

			return x.IsFavoriteTimeStamp.CompareTo(y.IsFavoriteTimeStamp);
        }

        private int? CompareIsTopRelevant(ParameterFilterGroupViewModel x, ParameterFilterGroupViewModel y)
        {
            bool isRelevantX = x.IsTopRelevant;
            bool isRelevantY = y.IsTopRelevant;

            if (isRelevantX && isRelevantY)
            {
                // When both are top names, the lower index in the top-name list goes first: a
                // group named Capacitance (index 1) sorts before Voltage (index 4).
                return x.GetTopRelevantOrder().CompareTo(y.GetTopRelevantOrder());
            }
            
            if (x.IsTopRelevant)
            {
                return -1;
            }
            if (y.IsTopRelevant)
            {
                return 1;
            }
            return null;
        }

        private int? CompareFacetCount(ParameterFilterGroupViewModel x, ParameterFilterGroupViewModel y)
        {
            // A null ResultsCount counts as 0. The negated CompareTo puts larger totals first, so
            // 40 sorts before 12. Because this last rule always returns a value, only equal totals
            // with equal names reach the 0 default.
            long facetCountX = x.Values.Sum(v => v.ResultsCount ?? 0);
            long facetCountY = y.Values.Sum(v => v.ResultsCount ?? 0);

            if (facetCountX == facetCountY)
            {
                return x.Name.CompareTo(y.Name);
            }
            return facetCountX.CompareTo(facetCountY) * -1;
        }

        private int? CompareIsComponentTypeGroup(ParameterFilterGroupViewModel x, ParameterFilterGroupViewModel y)
        {
            // The component-type rule applies only to database searches, where the group named by
            // the ComponentType display name sorts ahead of all others.
            if (this.currentSearchSourceType != SearchSourceType.Database)
            {
                return null;
            }

            var xIsComponentTypeGroup = x.Name == ParameterUtils.GetDisplayName("ComponentType");
            var yIsComponentTypeGroup = y.Name == ParameterUtils.GetDisplayName("ComponentType");

            if (xIsComponentTypeGroup && yIsComponentTypeGroup)
            {
                return 0;
            }

            if (xIsComponentTypeGroup)
            {
                return -1;
            }

            if (yIsComponentTypeGroup)
            {
                return 1;
            }

            return null;
        }

        // IComparer<T> Compare strongly-typed implementation\wrapper for IComparer non-generic implementation
        public int Compare(ParameterFilterGroupViewModel x, ParameterFilterGroupViewModel y)
        {
            // Select is lazy, so later rules are not run once one decides. FirstOrDefault yields
            // null when none decides, and ?? turns that into 0.
            return compareFuncs.Select(f => f(x, y)).FirstOrDefault(c => c.HasValue && c != 0) ?? 0;            
        }


        // IComparer simple implementation for sorting\comparing any objects. String or fallback
        public int Compare(object x, object y)
        {
            // Try casting to filters
            if (x is ParameterFilterGroupViewModel vm1 && y is ParameterFilterGroupViewModel vm2)
            {
                return Compare(vm1, vm2);
            }

            // Try casting to IComparable and compare stuff
            if (x is IComparable ic)
            {
                // x is compared with y as given. A null x fails the type test and falls through to
                // 0.
                return ic.CompareTo(y);
            }

            // If we coudn't cast it to IComparable
            // just return that it's the same
            return 0;
        }        
    }
}
