/*
 * Orders pins by board name, then component reference, both compared ordinally and ignoring case,
 * and breaks remaining ties with the shared pin-number comparer.
 */
using System.Collections.Generic;

namespace MELMELIA.NetClasses
{
	public class NCPinComparer : IComparer<NCPin>
	{
		public NCPinComparer()
		{
		}

		public static NCPinComparer Instance { get; } = new NCPinComparer();

		public int Compare(NCPin x, NCPin y)
		{
			// Pins are compared based upon the board name, then the reference, then the pin number.

			string xBoardName = x.Component.Board.Name;
			string yBoardName = y.Component.Board.Name;
			// Both pins need a component on a board, since a null Component or Board throws here
			// before anything is compared.
			int compareBoardName = string.Compare(xBoardName, yBoardName, System.StringComparison.OrdinalIgnoreCase);
			if (compareBoardName != 0)
			{
				return compareBoardName;
			}

			string xRef = x.Component.Reference;
			string yRef = y.Component.Reference;
			int compareReference = string.Compare(xRef, yRef, System.StringComparison.OrdinalIgnoreCase);
			if (compareReference != 0)
			{
				return compareReference;
			}

			// Reached only when board and reference are equal ignoring case, for example "U1" and
			// "u1" on the same board.
			return Common.PinComparer.Instance.Compare(x.PinNum, y.PinNum);
		}
	}
}
