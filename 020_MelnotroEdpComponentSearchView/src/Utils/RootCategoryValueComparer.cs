/*
 * Sorts category values in four tiers: root categories, then project libraries, then everything
 * else, then local search libraries last. Within each tier, Value decides the order.
 */
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using System.Collections.Generic;

namespace Melnotro.Edp.ComponentSearch.View.Utils
{
	public class RootCategoryValueComparer : IComparer<CategoryValue>
	{
		public int Compare(CategoryValue x, CategoryValue y)
		{
			// The logic is to always have root category at the top of the list.
			// All else is moved down and sorted alphabetically
			if (x.Type == CategoryType.Root && y.Type == CategoryType.Root )
			{
				return x.Value.CompareTo(y.Value);
			}
			else if (x.Type == CategoryType.Root)
			{
				return -1;
			}
			else if (y.Type == CategoryType.Root)
			{
				return 1;
			}
			
			// Local search libraries sort after every non-root value, the opposite of project
			// libraries below.
			if (x.IsLocalSearchLibrary && y.IsLocalSearchLibrary)
			{
				return x.Value.CompareTo(y.Value);
			}
			else if(x.IsLocalSearchLibrary)
			{
				return 1;
			}
			else if(y.IsLocalSearchLibrary)
			{
				return -1;
			}

			if (x.IsProjectLibrary && y.IsProjectLibrary)
			{
				return x.Value.CompareTo(y.Value);
			}
			else if (x.IsProjectLibrary)
			{
				return -1;
			}
			else if (y.IsProjectLibrary)
			{
				return 1;
			}

			// Two Current categories compare equal whatever their Value, so their relative order
			// is left to the sort algorithm.
			if (x.Type == CategoryType.Current && y.Type == CategoryType.Current)
			{
				return 0;
			}
			else
			{
				return x.Value.CompareTo(y.Value);
			}
		}
	}
}
