using System;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.Preamble
{
	/// <summary>
	/// Keywords used in boardfile preambles
	/// </summary>
	public static class PreambleKeywords
	{
		// Known keywords, each with the context it is used in.
		private static (string Context, string Keyword)[] m_list = new[]
		{
			// AC_INSTRUCTION
			("P", "AC_INSTRUCTION"),
			("B", "AC_INSTRUCTION"),
			("M", "AC_INSTRUCTION"),
			// AC_MIN_PULSES
			("P", "AC_MIN_PULSES"),
			("B", "AC_MIN_PULSES"),
			("M", "AC_MIN_PULSES"),
			// AC_MIN_TIME
			("P", "AC_MIN_TIME"),
			("B", "AC_MIN_TIME"),
			("M", "AC_MIN_TIME"),
			// AC_IGNORE_STUCK
			("P", "AC_IGNORE_STUCK"),
			("B", "AC_IGNORE_STUCK"),
			("M", "AC_IGNORE_STUCK"),
			// ALL
			("P", "ALL"),
			("B", "ALL"),
			// ALLOW_SETTINGS_OVERRIDE
			("P", "ALLOW_SETTINGS_OVERRIDE"),
			// ALL_EXTERNAL_LOGICTEST
			("P", "ALL_EXTERNAL_LOGICTEST"),
			// AUTHOR
			("P", "AUTHOR"),
			("D", "AUTHOR"),
			("M", "AUTHOR"),
			// AUTO_IMPORT
			("P", "AUTO_IMPORT"),
			("B", "AUTO_IMPORT"),
			// AUTOSKEW
			("P", "AUTOSKEW"),
			// BACKWARDS
			("P", "BACKWARDS"),
			// BOARD
			("P", "BOARD"),
			("B", "BOARD"),
			// BOARD_INIT_LIST
			("P", "BOARD_INIT_LIST"),
			// BOARD_TYPE
			("P", "BOARD_TYPE"),
			// BOM
			("P", "BOM"),
			("B", "BOM"),
			// BOMFILE
			("P", "BOMFILE"),
			("B", "BOMFILE"),
			// BOMFILE_TYPE
			("P", "BOMFILE_TYPE"),
			("B", "BOMFILE_TYPE"),
			// BSDL
			("P", "BSDL"),
			("B", "BSDL"),
			("M", "BSDL"),
			// BYTEBLASTER
			("P", "BYTEBLASTER"),
			// CALL
			("P", "CALL"),
			// CHAIN
			("P", "CHAIN"),
			("M", "CHAIN"),
			// CHECK_INTERBOARD_SHORTS
			("P", "CHECK_INTERBOARD_SHORTS"),
			// CIRCUIT
			("P", "CIRCUIT"),
			("D", "CIRCUIT"),
			// COLUMN_DELIMITERS
			("P", "COLUMN_DELIMITERS"),
			("B", "COLUMN_DELIMITERS"),
			// COMCTRL_DIFF_FORCED
			("P", "COMCTRL_DIFF_FORCED"),
			// COMPAT_VERSION
			(null, "COMPAT_VERSION"),
			// CONNECT
			("P", "CONNECT"),
			("B", "CONNECT"),
			("M", "CONNECT"),
			// CONNECTOR
			("P", "CONNECTOR"),
			// CONNECTION
			("P", "CONNECTION"),
			("B", "CONNECTION"),
			// CONNTEST
			("P", "CONNTEST"),
			// CONSTANT
			("P", "CONSTANT"),
			("B", "CONSTANT"),
			// COVERAGE
			("D", "COVERAGE"),
			// CREATE
			("P", "CREATE"),
			("B", "CREATE"),
			// DEFAULT
			("P", "DEFAULT"),
			("B", "DEFAULT"),
			// DESCRIPTION
			("B", "DESCRIPTION"),
			("D", "DESCRIPTION"),
			// DEVICE
			("P", "DEVICE"),
			("B", "DEVICE"),
			("D", "DEVICE"),
			// DEVICEREF_DELIMITERS
			("P", "DEVICEREF_DELIMITERS"),
			("B", "DEVICEREF_DELIMITERS"),
			// DEVICES
			("P", "DEVICES"),
			// DIRECTION
			("P", "DIRECTION"),
			// DISABLE
			("P", "DISABLE"),
			("B", "DISABLE"),
			("D", "DISABLE"),
			// DISCONNECT
			("P", "DISCONNECT"),
			("B", "DISCONNECT"),
			// DOT6ENABLE
			("P", "DOT6ENABLE"),
			// DOT6TIME
			("P", "DOT6TIME"),
			// END
			(null, "END"),
			// EXCEL_SHEET_COUNT
			("P", "EXCEL_SHEET_COUNT"),
			("B", "EXCEL_SHEET_COUNT"),
			// EXCEL_SHEET_NUMBER
			("P", "EXCEL_SHEET_NUMBER"),
			("B", "EXCEL_SHEET_NUMBER"),
			// EXCLUDE
			("P", "EXCLUDE"),
			("B", "EXCLUDE"),
			// EXTERNAL_BOARD
			("P", "EXTERNAL_BOARD"),
			// EXTERNAL_LOGICTEST
			("P", "EXTERNAL_LOGICTEST"),
			// EXTERNAL_PINS
			("P", "EXTERNAL_PINS"),
			// EXTERNAL_SUBCHAIN
			("P", "EXTERNAL_SUBCHAIN"),
			// FAST
			("P", "FAST"),
			// FIELDS
			("P", "FIELDS"),
			("B", "FIELDS"),
			// FILE_CONFIG
			("P", "FILE_CONFIG"),
			("B", "FILE_CONFIG"),
			("D", "FILE_CONFIG"),
			// FILENAME
			("P", "FILENAME"),
			("B", "FILENAME"),
			// FILES
			("P", "FILES"),
			("D", "FILES"),
			// FIXED_COLUMN_WIDTHS
			("P", "FIXED_COLUMN_WIDTHS"),
			("B", "FIXED_COLUMN_WIDTHS"),
			// FOOTPRINT
			("P", "FOOTPRINT"),
			("B", "FOOTPRINT"),
			// FORMAT
			("P", "FORMAT"),
			// FORWARDS
			("P", "FORWARDS"),
			// FREQUENCY
			("P", "FREQUENCY"),
			// FULL_OUTPUT
			("P", "FULL_OUTPUT"),
			// FUNCTIONAL
			("P", "FUNCTIONAL"),
			("B", "FUNCTIONAL"),
			("D", "FUNCTIONAL"),
			// GENERATED
			("P", "GENERATED"),
			("B", "GENERATED"),
			// GROUP
			("P", "GROUP"),
			("B", "GROUP"),
			// GROUND
			("P", "GROUND"),
			("B", "GROUND"),
			// HI
			("P", "HI"),
			("D", "HI"),
			// HIGH
			("P", "HIGH"),
			// I
			("P", "I"),
			("B", "I"),
			("M", "I"),
			// I_3V3
			("P", "I_3V3"),
			// I_1V8
			("P", "I_1V8"),
			// I_1V5
			("P", "I_1V5"),
			// I_1V2
			("P", "I_1V2"),
			// I_USE_BANK
			("P", "I_USE_BANK"),
			// IDCODE_CHECK
			("P", "IDCODE_CHECK"),
			// IGNORE
			("P", "IGNORE"),
			("B", "IGNORE"),
			// IGNORE_SINGLE_PIN_SHORT
			("P", "IGNORE_SINGLE_PIN_SHORT"),
			// IN
			("P", "IN"),
			("B", "IN"),
			("M", "IN"),
			// INDIRECT
			("P", "INDIRECT"),
			// INPUT
			("P", "INPUT"),
			// INTERNAL_PULLS
			("P", "INTERNAL_PULLS"),
			("B", "INTERNAL_PULLS"),
			("M", "INTERNAL_PULLS"),
			// INTERSCAN_DELAY
			("P", "INTERSCAN_DELAY"),
			// IS_TEST_EQUIPMENT
			("P", "IS_TEST_EQUIPMENT"),
			("B", "IS_TEST_EQUIPMENT"),
			// JTAG
			("P", "JTAG"),
			("B", "JTAG"),
			("M", "JTAG"),
			// K
			("P", "K"),
			// LED_PASS
			("P", "LED_PASS"),
			// LED_FAIL
			("P", "LED_FAIL"),
			// LED_RUNNING
			("P", "LED_RUNNING"),
			// LIBRARY_LIST
			("P", "LIBRARY_LIST"),
			("B", "LIBRARY_LIST"),
			// LIST
			("P", "LIST"),
			("B", "LIST"),
			("M", "LIST"),
			// LO
			("P", "LO"),
			("D", "LO"),
			// LOGIC
			("P", "LOGIC"),
			("B", "LOGIC"),
			// LOGICENABLE
			("P", "LOGICENABLE"),
			// LOW
			("P", "LOW"),
			// M
			("P", "M"),
			// MAJOR_VERSION
			("D", "MAJOR_VERSION"),
			// MAPPING
			("P", "MAPPING"),
			// MAPPING_XJLINK2
			("P", "MAPPING_XJLINK2"),
			// MAX_NETS
			("P", "MAX_NETS"),
			// MCD
			("P", "MCD"),
			("B", "MCD"),
			// MED
			("P", "MED"),
			// METHOD
			("B", "METHOD"),
			// MERGE_DELIMITERS
			("P", "MERGE_DELIMITERS"),
			("B", "MERGE_DELIMITERS"),
			// MULTIICE
			("P", "MULTIICE"),
			// NAME
			("P", "NAME"),
			("B", "NAME"),
			("D", "NAME"),
			("M", "NAME"),
			// NET_TEST
			("P", "NET_TEST"),
			// NETLIST
			("P", "NETLIST"),
			("B", "NETLIST"),
			// NOTE
			("P", "NOTE"),
			("B", "NOTE"),
			("M", "NOTE"),
			// NOWARN
			("P", "NOWARN"),
			("B", "NOWARN"),
			("M", "NOWARN"),
			// OFF
			("P", "OFF"),
			// ON
			("P", "ON"),
			// ONE_WAY
			("P", "ONE_WAY"),
			// OPEN
			("D", "OPEN"),
			// PACKAGE
			("P", "PACKAGE"),
			("B", "PACKAGE"),
			("M", "PACKAGE"),
			// PAGE
			("P", "PAGE"),
			("B", "PAGE"),
			// PCOLA
			("P", "PCOLA"),
			("B", "PCOLA"),
			("D", "PCOLA"),
			// PINMAP
			("P", "PINMAP"),
			// PINS
			("P", "PINS"),
			("B", "PINS"),
			("D", "PINS"),
			// POWER
			("P", "POWER"),
			("B", "POWER"),
			// POWER_BANK1
			("P", "POWER_BANK1"),
			// POWER_BANK2
			("P", "POWER_BANK2"),
			// PROFILES
			("P", "PROFILES"),
			// PROFILE
			("P", "PROFILE"),
			// RANDOM
			("P", "RANDOM"),
			// ROTATION
			("P", "ROTATION"),
			("B", "ROTATION"),
			// RTCK
			("P", "RTCK"),
			// RUN_BUTTON
			("P", "RUN_BUTTON"),
			// SCHEMATIC
			("P", "SCHEMATIC"),
			("B", "SCHEMATIC"),
			// SEED
			("P", "SEED"),
			// SELECT_SUBCHAIN
			("P", "SELECT_SUBCHAIN"),
			// SEQUENCE
			("P", "SEQUENCE"),
			// SEQUENCES
			("P", "SEQUENCES"),
			// SET
			("P", "SET"),
			// SHORTS
			("D", "SHORTS"),
			// SHOW_DEBUG_OUTPUT
			("P", "SHOW_DEBUG_OUTPUT"),
			// SLEEP
			("P", "SLEEP"),
			// SLOW
			("P", "SLOW"),
			// SOFT_GND
			("P", "SOFT_GND"),
			// SOQ
			("P", "SOQ"),
			("B", "SOQ"),
			// SOURCE
			("P", "SOURCE"),
			("B", "SOURCE"),
			// START_LINE
			("P", "START_LINE"),
			("B", "START_LINE"),
			// SUBCHAIN_RESETS
			("P", "SUBCHAIN_RESETS"),
			// SUBCHAIN
			("P", "SUBCHAIN"),
			// SUBCHAINS
			("P", "SUBCHAINS"),
			// TCK
			("P", "TCK"),
			("M", "TCK"),
			// TCKb
			("P", "TCKb"),
			// TCKc
			("P", "TCKc"),
			// TCKd
			("P", "TCKd"),
			// TDI
			("P", "TDI"),
			("M", "TDI"),
			// TDI2
			("P", "TDI2"),
			// TDI3
			("P", "TDI3"),
			// TDI4
			("P", "TDI4"),
			// TDO
			("P", "TDO"),
			("M", "TDO"),
			// TDO2
			("P", "TDO2"),
			// TDO3
			("P", "TDO3"),
			// TDO4
			("P", "TDO4"),
			// TERM_50R
			("P", "TERM_50R"),
			// TERM_56R
			("P", "TERM_56R"),
			// TERM_58R
			("P", "TERM_58R"),
			// TERM_68R
			("P", "TERM_68R"),
			// TERM_75R
			("P", "TERM_75R"),
			// TERM_82R
			("P", "TERM_82R"),
			// TERM_100R
			("P", "TERM_100R"),
			// TERM_135R
			("P", "TERM_135R"),
			// TERM_150R
			("P", "TERM_150R"),
			// TERM_160R
			("P", "TERM_160R"),
			// TERM_180R
			("P", "TERM_180R"),
			// TERM_200R
			("P", "TERM_200R"),
			// TERM_300R
			("P", "TERM_300R"),
			// TERM_NONE
			("P", "TERM_NONE"),
			// TERMREF
			("P", "TERMREF"),
			("B", "TERMREF"),
			// TEST
			("P", "TEST"),
			("B", "TEST"),
			("D", "TEST"),
			// TEST_RESET
			("P", "TEST_RESET"),
			("M", "TEST_RESET"),
			// TMS_RESET
			("P", "TMS_RESET"),
			// TMS
			("P", "TMS"),
			("M", "TMS"),
			// TMSb
			("P", "TMSb"),
			// TMSc
			("P", "TMSc"),
			// TMSd
			("P", "TMSd"),
			// TO
			("P", "TO"),
			("B", "TO"),
			// UNFITTED
			("P", "UNFITTED"),
			("B", "UNFITTED"),
			// UNPROBEABLE
			("P", "UNPROBEABLE"),
			("B", "UNPROBEABLE"),
			// USE
			("P", "USE"),
			("B", "USE"),
			// USE_IN_CONNTEST
			("P", "USE_IN_CONNTEST"),
			// USE_IN_XJEASE
			("P", "USE_IN_XJEASE"),
			// VALIDATE_SUBCHAIN
			("P", "VALIDATE_SUBCHAIN"),
			// V_OUT_BANK1_LOGIC
			("P", "V_OUT_BANK1_LOGIC"),
			// V_OUT_BANK2_LOGIC
			("P", "V_OUT_BANK2_LOGIC"),
			// V_IN_BANK1_LOGIC
			("P", "V_IN_BANK1_LOGIC"),
			// V_IN_BANK2_LOGIC
			("P", "V_IN_BANK2_LOGIC"),
			// V_IN_BANK1_THRESHOLD
			("P", "V_IN_BANK1_THRESHOLD"),
			// V_IN_BANK2_THRESHOLD
			("P", "V_IN_BANK2_THRESHOLD"),
			// VALUE_FROM_DESCRIPTION
			("P", "VALUE_FROM_DESCRIPTION"),
			("B", "VALUE_FROM_DESCRIPTION"),
			// VREF_GLOBAL
			("P", "VREF_GLOBAL"),
			// VREF1
			("P", "VREF1"),
			// VREF2
			("P", "VREF2"),
			// WAIT
			("P", "WAIT"),
			// XILINX
			("P", "XILINX"),
			// XJLINK
			("P", "XJLINK"),
			("B", "XJLINK"),
			// XJLINK2_PINS
			("P", "XJLINK2_PINS"),
			// MELMELIA
			("P", "MELMELIA"),
			// MELMELIA_DUAL_TAP
			("P", "MELMELIA_DUAL_TAP"),
			// Z
			("P", "Z"),
			("B", "Z"),
			("D", "Z"),

			// in app_configuration_file
			// BOOLEAN
			("CFG", "BOOLEAN"),
			// CONDITION
			("CFG", "CONDITION"),
			// DEFAULT
			("CFG", "DEFAULT"),
			// DEFAULTS
			("CFG", "DEFAULTS"),
			// DEFAULT_SET
			("CFG", "DEFAULT_SET"),
			// DEFAULT_VALUES
			("CFG", "DEFAULT_VALUES"),
			// DESCRIPTION
			("CFG", "DESCRIPTION"),
			// ENUM
			("CFG", "ENUM"),
			// FILENAME
			("CFG", "FILENAME"),
			// HELP
			("CFG", "HELP"),
			// INT
			("CFG", "INT"),
			// PART_NUMBERS
			("CFG", "PART_NUMBERS"),
			// STRING
			("CFG", "STRING"),
			// VALUES
			("CFG", "VALUES"),
			// LIBRARY_LIST
			("CFG", "LIBRARY_LIST"),

			// In library header
			// CHECKSUM
			("LIB", "CHECKSUM"),
			// LIBRARY
			("LIB", "LIBRARY"),
			// VERSION
			("LIB", "VERSION"),

			// VARIANTS
			("P", "VARIANTS"),
			("B", "VARIANTS"),
			("LIB", "VARIANTS"),
			("CFG", "VARIANTS"),

			// VARIANT
			("P", "VARIANT"),
			("B", "VARIANT"),

			// SELECTED_PROFILES
			("P", "SELECTED_PROFILES"),
			
			// VARIATIONS
			("B", "VARIATIONS"),
			
			// DESELECTED_ROOT_PROFILES
			("P", "DESELECTED_ROOT_PROFILES"),
			
			// FUNCTIONALLY_TESTED_REMOVED
			("B", "FUNCTIONALLY_TESTED_REMOVED"),
		};

		// Used to collect list of keywords used in defined contexts
		private static readonly HashSet<string> m_allPreambleKeywords = MakeSet(x => (x == null || x == "P" || x == "B" || x == "D"));
		/// <summary>
		/// A null context means the keyword is valid in every context, so COMPAT_VERSION and END
		/// are accepted in device files as well as in project, board and device preambles. "D"
		/// entries add device-only words such as COVERAGE, MAJOR_VERSION, OPEN and SHORTS; "P", "B"
		/// and "M" entries are left out, so a word such as JTAG is a preamble keyword but not a
		/// device file keyword.
		/// </summary>
		private static readonly HashSet<string> m_deviceFileKeywords = MakeSet(x => (x == null || x == "D"));
		/// <summary>
		/// Configuration files accept the null-context words plus the "CFG" entries only. DEFAULT,
		/// DESCRIPTION, FILENAME and LIBRARY_LIST pass here through their "CFG" rows, not through
		/// their project or board rows. "LIB" entries such as CHECKSUM and VERSION fall into none
		/// of the three sets, so every check rejects them; "M" entries likewise fall into none.
		/// </summary>
		private static readonly HashSet<string> m_configurationKeywords = MakeSet(x => (x == null || x == "CFG"));

		/// <summary>
		/// Static fields initialise in textual order, so m_list must stay declared above the three
		/// sets that call this; moving it below would leave it null when the sets are built and
		/// make the type initialiser throw. A keyword listed under several contexts collapses to
		/// one entry, so repeated rows are harmless. The HashSet uses the default ordinal,
		/// case-sensitive comparer: "TCKb" matches only with that exact casing.
		/// </summary>
		private static HashSet<string> MakeSet(Predicate<string> filter)
		{
			return new HashSet<string>(m_list.Where(x => filter(x.Context)).Select(x => x.Keyword));
		}

		/// <summary>
		/// Checks if keyword is a known keyword in any context.
		/// </summary>
		public static bool IsKeyword(string word)
		{
			// Despite "any context", this accepts only null, "P", "B" and "D" keywords; a word
			// listed only under "M", "CFG" or "LIB" returns false.
			return IsKeywordInCollection(m_allPreambleKeywords, word);
		}

		/// <summary>
		/// Checks if keyword is a known keyword in device files.
		/// </summary>
		public static bool IsDeviceFileKeyword(string word)
		{
			return IsKeywordInCollection(m_deviceFileKeywords, word);
		}

		/// <summary>
		/// Checks if keyword is a known keyword in configuration files.
		/// </summary>
		public static bool IsConfigurationKeyword(string word)
		{
			return IsKeywordInCollection(m_configurationKeywords, word);
		}

		/// <summary>
		/// A null word returns false here rather than reaching Contains. Contains itself would
		/// accept null without throwing, but none of the sets can hold null because every row has a
		/// non-null keyword. An empty string also returns false, since no row uses one.
		/// </summary>
		private static bool IsKeywordInCollection(HashSet<string> collection, string word)
		{
			return word != null && collection.Contains(word);
		}
	}
}
