/*
 * Helpers that walk a category tree parent-first and order categories by name, ignoring case under
 * the current culture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Library.DataAccess;

namespace MELMELIA.Library
{
	public static class CategoryExtensions
	{
		public static IEnumerable<Category> DepthFirstSearch(this IEnumerable<Category> categories)
		{
			foreach (Category cat in categories)
			{
				yield return cat;
				// Each child subtree, already name-sorted by SubCategories, is yielded right after
				// its parent.
				foreach (Category child in cat.SubCategories.DepthFirstSearch())
				{
					yield return child;
				}
			}
		}

		public static IEnumerable<Category> Sort(this IEnumerable<Category> categories)
		{
			return categories.OrderBy(c => c.Name, StringComparer.CurrentCultureIgnoreCase);
		}
	}
}
