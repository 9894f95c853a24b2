using System.Text.RegularExpressions;

namespace MELMELIA.NetList
{
	/// <summary>
	/// Lets a match be taken apart into the values of its numbered groups, from group 1 on.
	/// </summary>
	internal static class MatchExtensions
	{
		public static void Deconstruct(this Match m, out string g1, out string g2)
		{
			g1 = m.Groups[1].Value;
			g2 = m.Groups[2].Value;
		}

		public static void Deconstruct(this Match m, out string g1, out string g2, out string g3)
		{
			(g1, g2) = m;
			g3 = m.Groups[3].Value;
		}

		public static void Deconstruct(this Match m, out string g1, out string g2, out string g3, out string g4)
		{
			(g1, g2, g3) = m;
			g4 = m.Groups[4].Value;
		}
	}
}
