/*
 * Helpers that project a sequence into a HashSet and copy strings into an ADWideStrings
 * collection.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using DXP;

namespace Melnotro.Edp.Search.Common.Interfaces.Utils
{
	public static class Extensions
	{
		#region HashSet extensions

		public static HashSet<TResult> ToHashSet<TSource, TResult>(this IEnumerable<TSource> source,
			Func<TSource, TResult> selector)
		{
			// Uses the default equality comparer of TResult, so duplicate projections are dropped
			// and string keys stay case-sensitive.
			return new HashSet<TResult>(source.Select(selector));
		}

		#endregion

		#region SH Interfaces extensions

		public static ADWideStrings ToWideStrings(this IEnumerable<string> enumerable)
		{
			var wideStrings = new ADWideStrings();
			foreach (var item in enumerable)
			{
				// Items are added in enumeration order, duplicates included.
				wideStrings.Add(item);
			}
			return wideStrings;
		}

		#endregion
	}
}
