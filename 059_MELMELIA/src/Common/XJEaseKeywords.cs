/*
 * Holds the fixed reserved-word list of the EASE scripting language and answers keyword lookups
 * from a collection built once from that list. The static constructor copies m_list into m_lookup
 * before any member is used. After that, All exposes the collection and IsKeyword queries it. No
 * code assigns either field again.
 */
using System;
using System.Collections.Generic;

namespace MELMELIA.Common
{
    public static class XJEaseKeywords
    {
        /// <summary>
        /// Assigned only in the static constructor. Every later read goes through All or IsKeyword.
        /// </summary>
        private static UniqueCollection<string> m_lookup;

        /// <summary>
        /// Source data for m_lookup; lookups never scan this array directly. Mixed-case entries
        /// such as "TCKb" are stored exactly as written, so whether a differently cased word
        /// matches depends on UniqueCollection's comparison. The trailing comma after the last
        /// entry is allowed in C# array initializers.
        /// </summary>
        private static string[] m_list = new string[]{ 
            "ABSOLUTE_PATH",
            "ALERT",
            "ASC",
            "BIN",
            "BREAK",
            "CALL",
            "CASE",
            "CHAR",
            "CHECKCHAIN",
            "CONNTEST",
            "CONNTEST_RESULT",
            "CONST",
            "DECLARE",
            "DEFAULT",
            "DO",
            "DR",
            "DRSCAN",
            "ELSE",
            "ELSIF",
            "END",
            "EXIT",
            "EXTERNAL_SAFE",
            "FCLOSE",
            "FERROR",
            "FEOF",
            "FEXISTS",
            "FGETI",
            "FGETS",
            "FILE",
            "FLOCK",
            "FLUSH",
            "FOPEN",
            "FOR",
            "FORMAT",
            "FREAD",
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
            "GET_PIN",
            "GET_PIN_COUNT_ON_DEVICE",
            "GET_PIN_COUNT_ON_NET",
            "GET_PIN_INFO",
            "GET_PIN_ON_DEVICE",
            "GET_PIN_ON_NET",
            "GET_PIN_STRING_INFO",
            "GETFREQ",
            "GETKEY",
            "GLOBAL",
            "HEX",
            "HOLDOFF",
            "I",
            "IF",
            "INJTAGSTATE",
            "INPUTBOX",
            "INT",
            "INTERNAL",
            "IR",
            "IRSCAN",
            "IS_BSDL_IR_SUPPORTED",
            "JTAG",
            "JTAGSTATE",
            "JTAGWAIT",
            "LOCAL",
            "LOG",
            "MESSAGEBOX_ASYNC",
            "MESSAGEBOX",
            "NANO_SLEEP",
            "NOW",
            "PIN_FREQUENCY",
            "PIN_VOLTAGE",
            "PINNUM",
            "PIO",
            "PRINT",
            "PRINT_FORMAT",
            "PRINT_PIN_LINK",
            "PRINT_PINS_LINK",
            "PRINT_NET_LINK",
            "PRINT_NETS_LINK",
            "PRINT_DEVICE_LINK",
            "PRINT_DEVICES_LINK",
            "READABLE",
            "RETURN",
            "RTCK",
            "RUNSVF",
            "RUNSTAPL",
            "SAFE",
            "SET",
            "SET_BROKEN_CHAIN_DETECTION",
            "SETFREQ",
            "SLEEP",
            "STRING",
            "STRTOINT",
            "SWITCH",
            "SYSTEM",
            "THEN",
            "TCK",
            "TCKb",
            "TCKc",
            "TCKd",
            "TDI",
            "TDI2",
            "TDI3",
            "TDI4",
            "TDO",
            "TDO2",
            "TDO3",
            "TDO4",
            "TEST_DETAILS",
            "TEST_DETAILS_FORMAT",
            "TEST_DETAILS_PIN_LINK",
            "TEST_DETAILS_PINS_LINK",
            "TEST_DETAILS_NET_LINK",
            "TEST_DETAILS_NETS_LINK",
            "TEST_DETAILS_DEVICE_LINK",
            "TEST_DETAILS_DEVICES_LINK",
            "TEST_SUMMARY",
            "TMS",
            "TMSb",
            "TMSc",
            "TMSd",
            "TO",
            "UNTIL",
            "WAITKEY",
            "WHILE",
            "WIDTH",
            "WIDTHOF",
            "WRITEABLE",
            "EXTERN",
            "DOTNET",
            "API_BINARY",
            "API_TARGET",
            "TRUE",
            "FALSE",
        };

        /// <summary>
        /// Field initializers run before the static constructor body, so m_list is already
        /// populated when it is passed to UniqueCollection here. The runtime runs this constructor
        /// once, before the first access to any member of the class.
        /// </summary>
        static XJEaseKeywords()
        {
            m_lookup = new UniqueCollection<string>(m_list);
        }

        /// <summary>
        /// Returns the set of keywords for the EASE language
        /// </summary>
        public static IEnumerable<string> All
        {
            get
            {
                // Every call returns the same shared m_lookup instance rather than building a new
                // sequence.
                return m_lookup;
            }
        }

        /// <summary>
        /// Indicates if the specified word is a keyword for the EASE language
        /// </summary>
        public static bool IsKeyword(string word)
        {
            if (word == null)
            {
                // A null word returns false before reaching m_lookup, so Contains never receives
                // null. For example, IsKeyword(null) is false.
                return false;
            }
            // Any non-null word goes straight to Contains. For example, IsKeyword("WHILE") is true
            // because "WHILE" is in m_list, and IsKeyword("FOO") is false.
            return m_lookup.Contains(word);
        }
    }

}
