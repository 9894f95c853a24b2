/*
 * Keeps a running total for each X column and each Y row in two separate maps. Added values
 * accumulate, so a line that was never added reads as zero.
 */
using System.Collections.Generic;

namespace Melnotro.Sch.Core.Router
{
	public class ObstacleLinesCollection
	{

		private readonly Dictionary<int, int> lineXObstacles;
		private readonly Dictionary<int, int> lineYObstacles;

		public ObstacleLinesCollection()
		{
			lineXObstacles = new Dictionary<int, int>();
			lineYObstacles = new Dictionary<int, int>();
		}

		public void AddLineX(int x, int value)
		{
			AddLine(lineXObstacles, x, value);
		}


		public int GetLineX(int x)
		{
			lineXObstacles.TryGetValue(x, out int v);
			return v;
		}

		public int GetLineY(int y)
		{
			lineYObstacles.TryGetValue(y, out int v);
			return v;
		}

		public void AddLineY(int y, int value)
		{
			AddLine(lineYObstacles, y, value);
		}

		private static void AddLine(Dictionary<int, int> lineObstacles, int location, int value)
		{
			//add to cache
			if (lineObstacles.TryGetValue(location, out int v))
			{
				// New values add to the stored total. When the total returns to zero the entry is
				// removed, so only non-zero lines stay stored. Example: 3 stored, add -3, entry
				// dropped. A location seen for the first time is stored even when its value is
				// zero.
				value += v;

				if(value == 0)
				{
					lineObstacles.Remove(location);
					return;
				}
			}

			lineObstacles[location] = value;
		}
	}
}
