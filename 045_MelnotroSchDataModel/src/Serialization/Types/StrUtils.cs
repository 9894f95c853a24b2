using System;
using NLog;
using System.Text;
using Melnotro.Sch.DataModel.Serialization.Tags;
using System.Linq;
using System.Globalization;
using System.Collections.Generic;

namespace Melnotro.Sch.DataModel.Serialization.Types
{
	public static class StrUtils
	{
		private const byte CodeChar0 = 48;
		private const byte CodeChar9 = 57;
		private const byte CodeCharA = 65;
		private const byte DigitCount = 10;
		private const string NumberDecimalSeparator = ".";

		private static readonly IFormatProvider numberFormatProvider = new NumberFormatInfo
		{
			NumberDecimalSeparator = NumberDecimalSeparator
		};

		/// <summary>
		/// Byte patterns in the default ANSI code page. They are matched against raw record bytes
		/// to spot designator text and the UTF-8 marker.
		/// </summary>
		private static readonly byte[] designator1Data = System.Text.Encoding.Default.GetBytes("@DESIGNATOR");
		private static readonly byte[] designator2Data = System.Text.Encoding.Default.GetBytes("@\"DESIGNATOR");
		private static readonly byte[] utf8PrefixData = System.Text.Encoding.Default.GetBytes(Utf8Prefix);
		public const string Utf8Prefix = "%UTF8%";

		/// <summary>
		/// Scratch buffers are kept per thread so parsing can run on several threads without
		/// sharing them. A buffer only grows and is reused on later calls.
		/// </summary>
		[ThreadStatic]
		private static char[] charBuffer;
		[ThreadStatic]
		private static byte[] replaceSpecialDelimiterCharsBuffer;
		[ThreadStatic]
		private static Dictionary<string, string> parseParametersBuffer;

		/// <summary>
		/// Parse a wide string. The data is a byte array with an optional UTF8 prefix. The MBCS symbols are preserved.
		/// </summary>
		/// <param name="data">bytes of the wide data</param>
		/// <param name="dataLength">length of the data</param>
		/// <param name="doubleEscape">a special flag for performance</param>
		/// <param name="processAction">a handler which will be called once a name-value pair is parsed</param>
		public static void ParseWideData(byte[] data, int dataLength, bool doubleEscape, System.Action<string, string> processAction)
		{
			// The UTF-8 marker is looked for anywhere in the data. If it appears once, the whole
			// record goes through the UTF-8 path, which also handles duplicate names.
			if (IsContainsSubData(data, 0, dataLength, utf8PrefixData))
			{
				// utf-8
				ParseWideUtfData(data, dataLength, doubleEscape, processAction);
			}
			else
			{
				ParseWideNoUtfData(data, dataLength, doubleEscape, processAction);
			}
		}

		/// <summary>
		/// Processes MBCS strings by replace the escape char and MBCS vertical line to ASCII var|.
		/// </summary>
		/// <param name="data">the original string</param>
		/// <returns>processed string</returns>
		public static string ProcessMBCSString(string data)
		{
			if (!ContainsSpecialMBCSChars(data))
			{
				return data;
			}

			// Inside a value, a doubled 0x8E stands for one literal 0x8E; a single 0x8E or a 0xA6
			// stands for '|'. For example, "A\x8EB" becomes "A|B".
			StringBuilder stringBuilder = new StringBuilder(data);
			for (int i = 0; i < stringBuilder.Length; ++i)
			{
				switch ((ushort)stringBuilder[i])
				{
					case 0x8E: // the Escape Character
						if ((i < stringBuilder.Length - 1) && stringBuilder[i + 1] == 0x8E)
						{
							// The second 0x8E of the pair survives, and the loop then steps past
							// it.
							stringBuilder.Remove(i, 1);
						}
						else
						{
							stringBuilder[i] = '|';
						}
						break;

					case 0xa6: // BrokenBar in Ch437, which corresponds to the Windows vertical line
						stringBuilder[i] = '|';
						break;
				}
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Convert a nibble array to a byte array.
		/// </summary>
		/// <param name="data">nibble array</param>
		/// <returns>byte array</returns>
		public static byte[] HexStringToBytes(string data)
		{
			// Expects an even count of uppercase hex digits. An odd length throws on the last
			// pair, and lowercase letters give wrong values.
			var result = new byte[data.Length / 2];
			for (int i = 0; i < data.Length; i += 2)
			{
				result[i / 2] = (byte)(HexCharToByte(data[i]) * 16 + HexCharToByte(data[i + 1]));
			}
			return result;
		}

		/// <summary>
		/// Convert a byte array to a nibble array.
		/// </summary>
		/// <param name="data">byte array</param>
		/// <returns>nibble array</returns>
		public static string BytesToHexString(byte[] data)
		{
			return BitConverter.ToString(data).Replace("-", string.Empty);
		}

		/// <summary>
		/// Returns the value of the parameter. The format of the data is "LOCATION=12.0|NAME=Hello". Step 1. Split it by "|" char.
		/// Step 2. Look for the startWith "name=". Step 3. Return the string behind "name=". Or returns string.empty if not found.
		/// </summary>
		/// <param name="parameters">record string</param>
		/// <param name="name">the name of the param</param>
		/// <param name="value">the value behind data[name]</param>
		/// <returns>sucess or not</returns>
		public static bool GetParameterValue(string parameters, string name, bool useMBCS, out string value)
		{
			value = string.Empty;
			if (string.IsNullOrEmpty(parameters) || string.IsNullOrEmpty(name))
			{
				return false;
			}

			// Names are matched without regard to case and the first match wins. The value keeps
			// any '=' that follows the first one.
			var list = parameters.Split(new char[] { '|' });
			var searchString = name.ToUpper() + "=";
			foreach (var text in list)
			{
				if (text.StartsWith(searchString, StringComparison.OrdinalIgnoreCase))
				{
					value = text.Substring(searchString.Length, text.Length - searchString.Length);
					if (useMBCS)
					{
						value = ProcessMBCSString(value);
					}
					else
					{
						value = value.Replace((char)0x8E, '|');
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Appends the pair even if the name is already present, and always adds a leading '|', so
		/// an empty string becomes "|NAME=value".
		/// </summary>
		public static void SetParameterValue(ref string parameters, string name, string value)
		{
			var nameStr = name == null ? string.Empty : name.ToUpper();
			parameters = parameters + "|" + nameStr + "=" + ReplaceSpecialParameterChars(value);
		}

		/// <summary>
		/// Check if the string has any char outside the ANSI range.
		/// </summary>
		/// <param name="data">the string to check.</param>
		/// <returns>true is there are non-ansi chars</returns>
		public static bool HasNonAnsiSymbols(string data)
		{
			// 0x8E is left out because it is the escape character, not text.
			return data.Any(c => c > '\x7E' && c != '\x8E');
		}

		/// <summary>
		/// Try to parse as number.
		/// </summary>
		/// <param name="s">the string to parse</param>
		/// <param name="result">the number</param>
		/// <returns>if the parse is OK</returns>
		public static bool TryParse(string s, out double result)
		{
			// The format always uses '.' as the decimal point, whatever the current culture.
			// Thousands separators and exponents are rejected.
			return double.TryParse(s, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, numberFormatProvider, out result);
		}

		/// <summary>
		/// Try to parse as number with exponent.
		/// </summary>
		/// <param name="s">the string to parse</param>
		/// <param name="result">the number</param>
		/// <returns>if the parse is OK</returns>
		public static bool TryParseExponent(string s, out double result)
		{
			return double.TryParse(s, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, numberFormatProvider, out result);
		}

		/// <summary>
		/// Convert number to string.
		/// </summary>
		/// <returns>the string</returns>
		public static string DoubleToString(double d, string format)
		{
			return d.ToString(format, numberFormatProvider);
		}

		public static string DelayToString(double value)
		{
			// Exponent format, for example 1.5e-9 gives "1.500000E-009".
			return DoubleToString(value, "E");
		}

		/// <summary>
		/// Replace special chars.
		/// </summary>
		/// <param name="data">tne text to be repalced</param>
		/// <returns>replaced string</returns>
		private static string ReplaceSpecialParameterChars(string data)
		{
			// Unlike ProcessMBCSString, a '|' is written as 0xA6, and a 0x8E is doubled so that
			// reading it back yields a single 0x8E.
			if (!ContainsSpecialParameterChars(data))
			{
				return data;
			}

			var result = new StringBuilder();
			foreach (char c in data)
			{
				switch (c)
				{
					case '|':
						result.Append('\xA6');
						break;

					case '\x8E':
						result.Append('\x8E');
						result.Append('\x8E');
						break;

					default:
						result.Append(c);
						break;
				}
			}

			return result.ToString();
		}

		/// <summary>
		/// Returns this thread's dictionary, emptied. The dictionary ignores case, so "Name" and
		/// "NAME" count as the same key.
		/// </summary>
		private static Dictionary<string, string> GetParseParametersBuffer()
		{
			if (parseParametersBuffer == null)
			{
				parseParametersBuffer = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			}
			else
			{
				parseParametersBuffer.Clear();
			}
			return parseParametersBuffer;
		}

		/// <summary>
		/// Parse wide UTF-8 data
		/// </summary>
		private static void ParseWideUtfData(byte[] data, int dataLength, bool doubleEscape, System.Action<string, string> processAction)
		{
			int index = 0;
			var tempList = GetParseParametersBuffer();
			// The last byte is never read as content; the records seem to end in a terminator
			// byte.
			while (index < dataLength - 1)
			{
				//one name-value pair, for example "NAME=Hello|VELUE=World"
				string name = ReadTill(ref index, data, dataLength, (byte)'=', false, doubleEscape, true, false);
				if (!string.IsNullOrEmpty(name))
				{
					// A name prefixed with %UTF8% marks a UTF-8 copy of a value. That copy
					// replaces the ANSI value already stored under the same name.
					bool isUTF8 = name.Contains(Utf8Prefix);
					if (isUTF8)
					{
						name = name.Replace(Utf8Prefix, string.Empty);
					}
					name = name.Trim();
					if (!string.IsNullOrEmpty(name))
					{
						bool containsKey = tempList.ContainsKey(name);

						// A repeated name without the prefix is still read so the index moves past
						// it, but its text is not decoded and the first value is kept.
						var value = ReadTill(ref index, data, dataLength, (byte)'|', isUTF8, doubleEscape, false, containsKey && !isUTF8);
						if (containsKey)
						{
							if (isUTF8)
							{
								tempList[name] = value;
							}
						}
						else
						{
							tempList.Add(name, value);
						}
					}
				}
			}

			// The handler is called only after the whole record is read, once for each distinct
			// name. Calls follow the dictionary's enumeration order, which is not guaranteed to
			// match the file order.
			foreach (var item in tempList)
			{
				processAction(item.Key, item.Value);
			}
		}

		/// <summary>
		/// Parse wide NON-UTF-8 data
		/// </summary>
		private static void ParseWideNoUtfData(byte[] data, int dataLength, bool doubleEscape, System.Action<string, string> processAction)
		{
			int index = 0;
			while (index < dataLength - 1)
			{
				//one name-value pair, for example "NAME=Hello|VELUE=World"
				string name = ReadTill(ref index, data, dataLength, (byte)'=', false, doubleEscape, true, false);
				if (!string.IsNullOrEmpty(name))
				{
					// Unlike the UTF-8 path, duplicate names are passed on one by one and values
					// are trimmed. A value may be null when it is empty.
					var value = ReadTill(ref index, data, dataLength, (byte)'|', false, doubleEscape, false, false);
					if (!string.IsNullOrEmpty(value))
					{
						value = value.Trim();
					}
					processAction(name, value);
				}
			}
		}

		/// <summary>
		/// please understand: 这个函数尝试找到与Ansi.GetString相似的函数. STRING类对255字符的处理方式是转换为UTF-16码, 但WideData
		/// 是存储在.SchDoc文件内部的, 应该采用Windows使用的Ansi码, 或者FileAccess里关于代码页的设置, 来对string转换, 以保证字符编码
		/// 正确。根据经验及网上信息(http://stackoverflow.com/questions/333975/why-does-c-sharp-string-trim-work-with-non-ascii-characters)
		/// 得到的结论是：在.NET下，STRING类提供了8位字符串的处理方法(就是255-UTF16的方式), 7位字符串的方式; 但其委托->CASEFOLDERTABLE似乎
		/// 有些问题, 因此放弃使用,最后选择先转码为Ansi, 再转换为(不显示则会乱码)
		/// </summary>
		private static string ConvertToString(System.Text.Encoding encoding, byte[] bytes, int index, int count)
		{
			// Reuses this thread's char buffer. The string is built from the first charCount
			// chars, so leftover chars from earlier calls do not leak into it.
			var charList = charBuffer;
			int charCount = encoding.GetCharCount(bytes, index, count);
			if (charList == null || charList.Length < charCount)
			{
				charList = new char[charCount];
				charBuffer = charList;
			}
			encoding.GetChars(bytes, index, count, charList, 0);

			return new string(charList, 0, charCount);
		}

		private static string ReadTill(ref int index, byte[] data, int dataLength, byte terminalByte, bool isUtf8, bool doubleEscape, bool canSkipLeading, bool ignoreResult)
		{
			// Leading '|' bytes are skipped only when reading names. This has no bounds check, so
			// data that ends in a run of '|' bytes would read past the end.
			while (canSkipLeading && data[index] == (byte)'|')
			{
				index++;
			}

			int start = index;
			// Stops at the terminator or at the second-to-last byte. The terminator is consumed
			// below, so the next read starts after it.
			for (; index < dataLength - 1 && data[index] != terminalByte; index++)
			{
			}

			string str = null;
			int count = index - start;
			// An empty field returns null, not an empty string.
			if (count > 0)
			{
				if (isUtf8)
				{
					str = ConvertToString(System.Text.Encoding.UTF8, data, start, count);
				}
				else if (!ignoreResult)
				{
					if (doubleEscape && HasDelimiterChar(data, start, start + count))
					{
						byte[] resultData;
						int resultDataLength;
						ReplaceSpecialDelimiterChars(data, start, count, out resultData, out resultDataLength);
						str = ConvertToString(System.Text.Encoding.Default, resultData, 0, resultDataLength);
					}
					else
					{
						str = ConvertToString(System.Text.Encoding.Default, data, start, count);
					}
				}
			}

			if (index < dataLength - 1)
			{
				index++;
			}

			return str;
		}

		/// <summary>
		/// Check if there are DEL char in this string.
		/// </summary>
		/// <param name="data">source data</param>
		/// <param name="length">length</param>
		/// <returns>work status</returns>
		private static bool HasDelimiterChar(byte[] data, int startIndex, int stop)
		{
			for (int i = startIndex; i < stop; i++)
			{
				if (data[i] == 0x8E)
				{
					return true;
				}
			}
			return false;
		}

		private static void ReplaceSpecialDelimiterChars(byte[] data, int startIndex, int dataLength, out byte[] resultData, out int resultDataLength)
		{
			resultData = replaceSpecialDelimiterCharsBuffer;
			if (resultData == null || resultData.Length < dataLength)
			{
				resultData = new byte[dataLength];
				replaceSpecialDelimiterCharsBuffer = resultData;
			}
			resultDataLength = 0;
			int index = startIndex;
			bool? hasDesignatorText = null;
			while (index < startIndex + dataLength)
			{
				// A doubled 0x8E becomes "||" only when the field holds @DESIGNATOR text;
				// otherwise it becomes a single 0x8E. A single 0x8E becomes '|'.
				if (data[index] == 0x8E)
				{
					// see if it's escaping a delimiter char, otherwise, replace with |
					if (data[index + 1] == 0x8E)
					{
						index++;
						if (hasDesignatorText == null)
						{
							hasDesignatorText = HasDesignatorText(data, startIndex, dataLength);
						}
						if (hasDesignatorText.Value)
						{
							// Writes two bytes for two input bytes. The shared increment below
							// covers the second one, so the output never grows longer than the
							// input.
							resultData[resultDataLength] = (byte)'|';
							resultDataLength++;
							resultData[resultDataLength] = (byte)'|';
						}
						else
						{
							// 2009-06-09: Tracking an issue where |s in designator text would
							// get replaced by || on save. Seems there's a workaround - if the
							// text doesn't look like a designator, we're going to just put
							// back the escape char.
							resultData[resultDataLength] = 0x8E;
						}
					}
					else
					{
						resultData[resultDataLength] = (byte)'|';
					}
				}
				else
				{
					resultData[resultDataLength] = data[index];
				}

				index++;
				resultDataLength++;
			}
		}

		private static bool HasDesignatorText(byte[] data, int startIndex, int dataLength)
		{
			return IsContainsSubData(data, startIndex, dataLength, designator1Data)
				|| IsContainsSubData(data, startIndex, dataLength, designator2Data);
		}

		/// <summary>
		/// Parses a char, A-F 0-9 to the according byte. (10 - 255).
		/// </summary>
		/// <param name="value">the char to parse.</param>
		/// <returns>the byte value of the char.</returns>
		private static byte HexCharToByte(char value)
		{
			// Maps '0'-'9' to 0-9 and 'A'-'F' to 10-15; for example 'C' gives 67 - 65 + 10 = 12.
			// Any other character wraps to an unrelated byte value.
			return (CodeChar0 <= (byte)value && (byte)value <= CodeChar9) ? unchecked((byte)((byte)value - CodeChar0)) : unchecked((byte)((byte)value - CodeCharA + DigitCount));
		}

		private static bool IsContainsSubData(byte[] data, int startIndex, int dataLength, byte[] subData)
		{
			if (dataLength < subData.Length)
			{
				return false;
			}

			var firstSubDataByte = subData[0];
			// The last start position checked is the one where the pattern ends exactly at the end
			// of the range.
			for (int dataIndex = startIndex; dataIndex < startIndex + dataLength - subData.Length + 1; dataIndex++)
			{
				if (data[dataIndex] == firstSubDataByte && IsMatchSubData(data, dataIndex, subData))
				{
					return true;
				}
			}
			return false;
		}

		private static bool IsMatchSubData(byte[] data, int startIndex, byte[] subData)
		{
			for (int subIndex = 0; subIndex < subData.Length; subIndex++)
			{
				if (data[startIndex + subIndex] != subData[subIndex])
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// DO NOT USE this in parsing chars. Check it thorougly before use.
		/// </summary>
		private static bool ContainsSpecialMBCSChars(string data)
		{
			foreach (char c in data)
			{
				if (c == '\x008E' || c == '\x00a6')
				{
					return true;
				}
			}

			return false;
		}

		private static bool ContainsSpecialParameterChars(string data)
		{
			foreach (char c in data)
			{
				switch (c)
				{
					case '\x008E':
					case '|':
						return true;

					default:
						break;
				}
			}

			return false;
		}

	}
}
