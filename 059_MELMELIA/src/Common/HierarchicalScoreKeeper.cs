using System;
using System.Collections.Generic;
using MELMELIA.Collections;
using ProtoBuf;

namespace MELMELIA.Common
{
	/// <summary>
	/// This class holds a set of scores that apply to a single item in a list.
	/// </summary>
	/// <remarks>The idea is that we apply a number of "scores" which can be used by a comparer class to
	/// sort the items.  Can be used for any list-sorting algorithm.</remarks>
	[ProtoContract(ImplicitFields = ImplicitFields.AllFields, SkipConstructor = true)]
	public class HierarchicalScoreKeeper : IComparable<HierarchicalScoreKeeper>
	{
		private int[] m_scores;
		private int m_index;

		/// <summary>
		/// Constructor for the HierarchicalScoreKeeper class.
		/// </summary>
		/// <param name="dimensions">Number of dimensions</param>
		/// <param name="identity">Identifying number of the item in the list.</param>
		public HierarchicalScoreKeeper(uint dimensions, int identity)
		{
			// Every keeper compared with another must have at least as many dimensions, or
			// CompareTo indexes past the end of the other's array.
			m_scores = new int[dimensions];
			m_index = identity;
		}

		/// <summary>
		/// Set the base score for a given dimension of this list item.
		/// </summary>
		/// <param name="dimension">The dimension index to select.</param>
		/// <param name="score">The base score to set.</param>
		public void SetScore(uint dimension, int score) => m_scores[dimension] = score;

		/// <summary>
		/// Returns an integer based on the comparison of this item and another.
		/// </summary>
		/// <param name="h2">The HierarchicalScoreKeeper, representing the second item.</param>
		/// <returns>An integer result, which could be applied directly in a IComparer class.</returns>
		public int CompareTo(HierarchicalScoreKeeper h2)
		{
			if (h2 == null)
			{
				return 1;
			}

			Int32 result;

			for (int dimension = 0; dimension < m_scores.Length; ++dimension)
			{
				// Subtraction can overflow for scores of opposite sign far apart, e.g.
				// int.MaxValue - (-1) wraps to negative and reverses the order.
				if ((result = m_scores[dimension] - h2.m_scores[dimension]) != 0)
				{
					return result;
				}
			}

			// Finally sort by identity.
			return h2.m_index - m_index;
		}

		public override String ToString() => $"{{{m_scores.StringJoin(",")}}}";
	}

	public class HierarchicalScoreReverseComparer : IComparer<HierarchicalScoreKeeper>
	{
		private HierarchicalScoreReverseComparer() {}

		/// <summary>
		/// Produces a created integer result from a reverse comparison of the two keepers.
		/// </summary>
		/// <param name="h1">The first item in the comparison.</param>
		/// <param name="h2">The second item in the comparison.</param>
		/// <returns>A comparison integer suitable for use with a .NET compliant comparer class.</returns>
		public int Compare(HierarchicalScoreKeeper h1, HierarchicalScoreKeeper h2) => h2.CompareTo(h1);

		public static readonly HierarchicalScoreReverseComparer Instance = new HierarchicalScoreReverseComparer();
	}
}
