/*
 * Holds two comparable bounds and tests membership, inclusive at both ends. For example, bounds 1
 * and 5 contain 1 and 5 but not 6. If the lower bound exceeds the upper, every test fails.
 */
using System;

namespace MELMELIA.Common
{
	public class ItemRange<T>
		where T : IComparable<T>
	{
		public ItemRange()
		{
		} // ItemRange

		public ItemRange(T lowerBound, T upperBound)
		{
			LowerBound = lowerBound;
			UpperBound = upperBound;
		} // ItemRange

		public T LowerBound
		{
			get;
			set;
		} // LowerBound

		public T UpperBound
		{
			get;
			set;
		} // UpperBound

		public bool Contains(T value)
		{
			if (LowerBound.CompareTo(value) > 0 || UpperBound.CompareTo(value) < 0)
			{
				return false;
			} // if
			return true;
		} // Contains
	} // class ItemRange<T>
}
