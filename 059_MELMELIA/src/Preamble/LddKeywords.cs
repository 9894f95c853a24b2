/*
 * Answers whether a word is one of a fixed set of LDD keywords, using a hash set built once in the
 * static constructor from the entries of a version-tagged table.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.Preamble
{
    /// <summary>
    /// List all the keywords used by LDD
    /// </summary>
    public static class LddKeywords
	{
		static readonly HashSet<string> m_lookup;
		static (string version, string keyword)[] m_list = new (string version, string keyword)[]
		{
			(null, "NAMESPACE"),
			(null, "TABLE"),
			(null, "END"),
			(null, "LOGIC"),
			(null, "NAME"),
			(null, "PARTNAME"),
			(null, "AND"),
			(null, "OR"),
			(null, "NAND"),
			(null, "NOR"),
			(null, "COMPAT_VERSION"),
			(null, "VERSION"),
			(null, "DESCRIPTION"),
			(null, "PINOUT"),
			(null, "POWER"),
			(null, "GROUND"),
			(null, "FOOTPRINT"),
			(null, "DIRECT")
		};

		static LddKeywords()
		{
			// Only entries with a null version go into the set, and every listed entry has a null
			// version.
			m_lookup = new HashSet<string>(m_list.Where(x => x.version == null).Select(x => x.keyword));
		}

		public static bool IsKeyword(string word)
		{
			if (word == null)
			{
				return false;
			}
			// Matching is exact and case-sensitive, so "table" is not a keyword while "TABLE" is.
			return m_lookup.Contains(word);
		}
	}
}
