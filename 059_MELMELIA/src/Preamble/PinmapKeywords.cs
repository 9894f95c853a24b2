/*
 * Answers whether a word is one of the fixed pinmap keywords. The static constructor builds a hash
 * set from the version-tagged table once, before first use. IsKeyword then does an exact,
 * case-sensitive lookup in that set, and a null word counts as not a keyword.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.Preamble
{
    public static class PinmapKeywords
	{
		/// <summary>
		/// Set only by the static constructor and read by IsKeyword; the field is never reassigned
		/// after initialisation.
		/// </summary>
		static readonly HashSet<string> m_lookup;
		/// <summary>
		/// Each entry pairs an optional version tag with a keyword; only null-tagged entries are
		/// used, and every listed entry is null-tagged.
		/// </summary>
		static (string version, string keyword)[] m_list = new (string , string)[]
		{
			(null, "BYTEBLASTER"),
			(null, "CALL"),
			(null, "COMPAT_VERSION"),
			(null, "END"),
			(null, "EXTERNAL_PINS"),
			(null, "FAST"),
			(null, "HI"),
			(null, "HIGH"),
			(null, "I"),
			(null, "I_3V3"),
			(null, "I_1V8"),
			(null, "I_1V5"),
			(null, "I_1V2"),
			(null, "I_USE_BANK"),
			(null, "INPUT"),
			(null, "LED_FAIL"),
			(null, "LED_PASS"),
			(null, "LED_RUNNING"),
			(null, "LO"),
			(null, "LOW"),
			(null, "MAPPING"),
			(null, "MAPPING_XJLINK2"),
			(null, "MED"),
			(null, "MULTIICE"),
			(null, "OFF"),
			(null, "ON"),
			(null, "POWER"),
			(null, "POWER_BANK1"),
			(null, "POWER_BANK2"),
			(null, "RTCK"),
			(null, "RUN_BUTTON"),
			(null, "SAFE_BITSTREAM"),
			(null, "SELECT_SUBCHAIN"),
			(null, "SEQUENCE"),
			(null, "SEQUENCES"),
			(null, "SET"),
			(null, "SIG_GEN"),
			(null, "SIG_GEN_INIT_FREQ"),
			(null, "SLOW"),
			(null, "SLEEP"),
			(null, "SOFT_GND"),
			(null, "SUBCHAIN_RESETS"),
			(null, "SWD_CLK"),
			(null, "SWD_IO"),
			(null, "TCK"),
			(null, "TCKb"),
			(null, "TCKc"),
			(null, "TCKd"),
			(null, "TDI"),
			(null, "TDI2"),
			(null, "TDI3"),
			(null, "TDI4"),
			(null, "TDO"),
			(null, "TDO2"),
			(null, "TDO3"),
			(null, "TDO4"),
			(null, "TERM_50R"),
			(null, "TERM_56R"),
			(null, "TERM_58R"),
			(null, "TERM_68R"),
			(null, "TERM_75R"),
			(null, "TERM_82R"),
			(null, "TERM_100R"),
			(null, "TERM_135R"),
			(null, "TERM_150R"),
			(null, "TERM_160R"),
			(null, "TERM_180R"),
			(null, "TERM_200R"),
			(null, "TERM_300R"),
			(null, "TERM_NONE"),
			(null, "TEST_RESET"),
			(null, "TMS"),
			(null, "TMSb"),
			(null, "TMSc"),
			(null, "TMSd"),
			(null, "TMS_RESET"),
			(null, "V_OUT_BANK1_LOGIC"),
			(null, "V_OUT_BANK2_LOGIC"),
			(null, "V_IN_BANK1_LOGIC"),
			(null, "V_IN_BANK2_LOGIC"),
			(null, "V_IN_BANK1_THRESHOLD"),
			(null, "V_IN_BANK2_THRESHOLD"),
			(null, "VALIDATE_SUBCHAIN"),
			(null, "VREF_GLOBAL"),
			(null, "VREF1"),
			(null, "VREF2"),
			(null, "XILINX"),
			(null, "MELMELIA")
		};

		static PinmapKeywords()
		{
			// Static field initialisers run before this body, so m_list is already filled here; a
			// keyword listed twice would appear only once in the set.
			m_lookup = new HashSet<string>(m_list.Where(x => x.version == null).Select(x => x.keyword));
		}

		public static bool IsKeyword(string word)
		{
			// A null word returns false here and never reaches the set.
			if (word == null)
			{
				return false;
			}
			// The default string comparer is ordinal, so "TCKb" returns true while "TCKB" and
			// "tckb" return false.
			return m_lookup.Contains(word);
		}
	}
}
