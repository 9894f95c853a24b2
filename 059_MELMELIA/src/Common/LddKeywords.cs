/*
 * Reports whether a word is one of a fixed list of reserved words. The list is built once in the
 * static constructor and checked through a UniqueCollection.
 */
using System;

namespace MELMELIA.Common
{
	public static class LddKeywords
	{
		private static UniqueCollection<string> m_lookup;
		private static string[] m_list;

		static LddKeywords()
		{
			m_list = new string[] { "NAMESPACE", "TABLE", "END", "LOGIC", "NAME", "PARTNAME", "AND", "OR", "NAND", "NOR", "COMPAT_VERSION", "VERSION", "DESCRIPTION", "PINOUT", "POWER", "GROUND", "FOOTPRINT" };
			m_lookup = new UniqueCollection<string>(m_list);
		}

		public static bool IsKeyword(string word)
		{
			// A null word is reported as not a keyword and never reaches the lookup.
			if ( word == null )
				return false;
			else
				return m_lookup.Contains(word);

		}
	}
}
