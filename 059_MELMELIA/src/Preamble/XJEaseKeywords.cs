/*
 * Holds the XJEase reserved words and builtin function names as static tables and answers lookups
 * against them. The static constructor turns the tables into sets once, and IsKeyword and All read
 * the keyword set from then on. IsBuiltinFunction searches the function array directly.
 * IsValidName checks only the shape of an identifier and does not consult either table.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MELMELIA.Collections;

namespace MELMELIA.Preamble
{
	// XJEase language keywords.
	public static class XJEaseKeywords
	{
		/// <summary>
		/// Static field initializers run before this body, so m_list and m_builtinFunctions are
		/// already filled when the sets are built from them.
		/// </summary>
		static XJEaseKeywords()
		{
			// Only tuples whose first item is null are kept, and only their second item is used;
			// (null, "BREAK") yields "BREAK". Every entry in m_list has null there, so all of
			// them, including the styling group, become keywords.
			m_keywords  = m_list.Where(x => x.Item1 == null).Select(x => x.Item2).ToSet();
			m_functions = m_builtinFunctions.ToSet();
		}

		/// <summary>
		/// Exposes the set itself, so enumeration order follows the set, not the order of m_list.
		/// </summary>
		public static IEnumerable<string> All => m_keywords;

		public static bool IsKeyword(string word)
		{
			return m_keywords.Contains(word);
		}

		public static bool IsBuiltinFunction(string word)
		{
			// Scans the array with LINQ Contains and default string equality, so case matters:
			// "SLEEP" is found but "sleep" is not.
			return m_builtinFunctions.Contains(word);
		}

		public static bool IsValidName(string name)
		{
			// The first character must be a letter or underscore, followed by letters, digits or
			// underscores; "_a1" passes, while "1a" and "" fail. Keywords such as "IF" also pass,
			// because keywords are not checked here.
			return Regex.IsMatch(name, "^[A-Za-z_][A-Za-z_0-9]*$");
		}

		/// <summary>
		/// Each tuple pairs a selector with a word, and the static constructor treats a null
		/// selector as marking a keyword.
		/// </summary>
		private static readonly System.ValueTuple<string, string>[] m_list = new(string, string)[]
		{
			// Keywords
			(null, "BREAK"),
			(null, "CALL"),
			(null, "CASE"),
			(null, "CONST"),
			(null, "DECLARE"),
			(null, "DEFAULT"),
			(null, "DEFAULT_NONE"),
			(null, "DO"),
			(null, "DR"),
			(null, "DRSCAN"),
			(null, "ELSE"),
			(null, "ELSIF"),
			(null, "END"),
			(null, "EXIT"),
			(null, "EXTERNAL_SAFE"),
			(null, "FILE"),
			(null, "FLUSH"),
			(null, "FOR"),
			(null, "GLOBAL"),
			(null, "HOLDOFF"),
			(null, "I"),
			(null, "IF"),
			(null, "INJTAGSTATE"),
			(null, "INT"),
			(null, "INTERNAL"),
			(null, "IR"),
			(null, "IRSCAN"),
			(null, "JTAG"),
			(null, "JTAGSTATE"),
			(null, "JTAGWAIT"),
			(null, "LOCAL"),
			(null, "PIN_FREQUENCY"),
			(null, "PIN_VOLTAGE"),
			(null, "PIO"),
			(null, "PRINT"),
			(null, "PRINT_FORMAT"),
			(null, "RESET_DEFAULT_OVERRIDE"),
			(null, "RETURN"),
			(null, "RTCK"),
			(null, "SAFE"),
			(null, "SET"),
			(null, "SET_DEFAULT_OVERRIDE"),
			(null, "SET_OSC_OUTPUT_FREQ"),
			(null, "SETFREQ"),
			(null, "STRING"),
			(null, "SWD"),
			(null, "SWITCH"),
			(null, "THEN"),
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
			(null, "TEST_DETAILS"),
			(null, "TEST_DETAILS_FORMAT"),
			(null, "TMS"),
			(null, "TMSb"),
			(null, "TMSc"),
			(null, "TMSd"),
			(null, "TO"),
			(null, "UNTIL"),
			(null, "WHILE"),
			(null, "WIDTH"),
			(null, "WIDTHOF"),

			// Styling keywords
			(null, "EXTERN"),
			(null, "DOTNET"),
			(null, "API_BINARY"),
			(null, "API_TARGET"),
			(null, "TRUE"),
			(null, "FALSE"),
		};

		// Builtin XJEase functions
		private static readonly string[] m_builtinFunctions = new string[]
		{
			"ABSOLUTE_PATH",
			"ALERT",
			"ASC",
			"BIN",
			"CHAR",
			"CHECKCHAIN",
			"CONNTEST",
			"CONNTEST_RESULT",
			"DEC",
			"FCLOSE",
			"FEOF",
			"FERROR",
			"FEXISTS",
			"FGETI",
			"FGETS",
			"FLOCK",
			"FOPEN",
			"FORMAT",
			"FSEEK",
			"FTELL",
			"FUNLOCK",
			"FWRITE",
			"GET_BROKEN_CHAIN_DETECTION",
			"GET_BSDL_IDCODE",
			"GET_BSDL_IR_CAPTURE",
			"GET_BSDL_IR_LENGTH",
			"GET_BSDL_IR_OPCODE",
			"GET_DEVICE_TYPE",
			"GET_JTAG_DEVICE",
			"GET_JTAG_DEVICE_COUNT",
			"GET_NET_FROM_PIN",
			"GET_OSC_OUTPUT_FREQ",
			"GET_PIN",
			"GET_PIN_COUNT_ON_DEVICE",
			"GET_PIN_COUNT_ON_NET",
			"GET_PIN_INFO",
			"GET_PIN_ON_DEVICE",
			"GET_PIN_ON_NET",
			"GETFREQ",
			"GETKEY",
			"HAS_PASSED",
			"HAS_RUN",
			"HEX",
			"INPUTBOX",
			"IS_BSDL_IR_SUPPORTED",
			"LOG",
			"MESSAGEBOX",
			"MESSAGEBOX_ASYNC",
			"NANO_SLEEP",
			"NOW",
			"OPEN_FILE_DIALOG",
			"PINNUM",
			"PRINT_DEVICE_LINK",
			"PRINT_DEVICES_LINK",
			"PRINT_NET_LINK",
			"PRINT_NETS_LINK",
			"PRINT_PIN_LINK",
			"PRINT_PINS_LINK",
			"READABLE",
			"RESULTOF",
			"RUNSTAPL",
			"RUNSVF",
			"SAVE_FILE_DIALOG",
			"SET_BROKEN_CHAIN_DETECTION",
			"SLEEP",
			"STRTOINT",
			"SWD_RAW_RECEIVE",
			"SWD_RAW_SEND",
			"SWD_READ",
			"SWD_WRITE",
			"SYSTEM",
			"TEST_DETAILS_DEVICE_LINK",
			"TEST_DETAILS_DEVICES_LINK",
			"TEST_DETAILS_NET_LINK",
			"TEST_DETAILS_NETS_LINK",
			"TEST_DETAILS_PIN_LINK",
			"TEST_DETAILS_PINS_LINK",
			"TEST_SUMMARY",
			"WAITKEY",
			"WRITEABLE",
		};

		/// <summary>
		/// Assigned once by the static constructor and read by IsKeyword and All.
		/// </summary>
		private static readonly HashSet<string> m_keywords;
		private static readonly HashSet<string> m_functions;
	}
}
