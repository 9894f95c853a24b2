using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Melnotro.Edp.Search.Common.View.ViewModels.Parameters
{
	/// <summary>
	/// Each preference is a pattern where "*" matches any run of characters; other regex characters
	/// keep their regex meaning, and there are no anchors, so a pattern matches anywhere in the
	/// key.
	/// </summary>
	public class ListOfPreferences
	{
		private List<Regex> Preferences { get; }

		public ListOfPreferences(IEnumerable<string> preferredValues)
		{
			Preferences = new List<Regex>();
			foreach (string v in preferredValues)
			{
				string pattern = v.Replace("*", ".*");
				Preferences.Add(new Regex(pattern));
			}
		}

		/// <summary>
		/// Fines a group of preferred elements from items collection.
		/// </summary>
		/// <typeparam name="T">Type of item</typeparam>
		/// <param name="count">Max count of items to find. Must be zero or greater</param>
		/// <param name="items">The collection of items where to find preferred elements</param>
		/// <param name="addMoreResultsIfAny">
		/// Specify whether if preferred elements are found, the group of them will be returned. 
		/// If found preferred elements are less count, and addMoreResultsIfAny is false then found elements will be returned.
		/// </param>
		/// <param name="getKey">Returns a string based on item</param>
		/// <returns>A non- or empty collection of items</returns>
		public IEnumerable<T> GetFirst<T>(int count, IEnumerable<T> items, Func<T, string> getKey, bool addMoreResultsIfAny = true)
		{
			// The list is reversed and then walked from the end, so items are checked in their
			// original order while removal by index stays valid.
			List<T> remains = items.ToList();
			remains.Reverse();
			List<T> result = new List<T>();

			// Order follows the preferences first: every match for the first pattern comes before
			// any match for the second.
			foreach (Regex rx in Preferences)
			{
				for (int i = remains.Count - 1; i >= 0; i--)
				{
					if (result.Count >= count) { return result; }
					string key = getKey(remains[i]);
					if (rx.IsMatch(key))
					{
						result.Add(remains[i]);
						remains.RemoveAt(i);
					}
				}
			}
			
			// When addMoreResultsIfAny is false, non-preferred items are added only if no
			// preferred item was found.
			if (!addMoreResultsIfAny && result.Any())
			{
				return result;
			}
			
			foreach (T item in Enumerable.Reverse(remains))
			{
				// A count of 0 returns an empty result.
				if (result.Count >= count) { return result; }
				result.Add(item);
			}

			return result;
		}
	}
}
