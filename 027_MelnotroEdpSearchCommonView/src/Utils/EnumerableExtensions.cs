/*
 * Lazily flattens a tree given a child selector, which must not return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Edp.Search.Common.View.Utils
{
	public static class EnumerableExtensions
	{

		public static IEnumerable<T> Traverse<T>(this IEnumerable<T> source, Func<T, IEnumerable<T>> childSelector)
		{
			// Traverse walks depth-first with an explicit stack, so siblings come out reversed:
			// roots A, B yield B and its subtree before A.
			var stack = new Stack<T>(source);
			while (stack.Any())
			{
				var next = stack.Pop();
				yield return next;
				foreach (var child in childSelector(next))
					stack.Push(child);
			}
		}

		public static IEnumerable<T> GetFlatListFromTree<T>(this IEnumerable<T> values, Func<T, IEnumerable<T>> getSubvalues)
		{
			// Recursive pre-order that keeps the original sibling order, so roots A, B yield A and
			// its subtree first.
			foreach (var value in values)
			{
				yield return value;

				foreach (var subValue in GetFlatListFromTree(getSubvalues(value), getSubvalues))
					yield return subValue;
			}
		}
	}
}
