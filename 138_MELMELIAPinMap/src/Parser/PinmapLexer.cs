using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.Preamble;

namespace MELMELIA.PinMap.Parser
{
	/// <summary>
	/// The terminal symbols of the pinmap grammar, numbered as the parser tables number them
	/// (0 is the end of the input).
	/// </summary>
	public enum PinmapToken
	{
		EOF, ASSIGN, BYTEBLASTER, CALL, CLOSE_BRACKET, COMMA, COMPAT_VERSION, DECIMAL,
		DOT, END, EXTERNAL_PINS, FAST, HI, HIGH, I, INPUT,
		INTEGER, INVALID, I_1V2, I_1V5, I_1V8, I_3V3, I_USE_BANK, LED_FAIL,
		LED_PASS, LED_RUNNING, LO, LOW, MAPPING, MAPPING_XJLINK2, MED, MULTIICE,
		NAME, OFF, ON, OPEN_BRACKET, POWER, POWER_BANK1, POWER_BANK2, QUOTE,
		RTCK, RUN_BUTTON, SAFE_BITSTREAM, SELECT_SUBCHAIN, SEMICOLON, SEQUENCE, SEQUENCES, SET,
		SIG_GEN, SIG_GEN_INIT_FREQ, SLEEP, SLOW, SOFT_GND, STRING, SUBCHAIN_RESETS, SWD_CLK,
		SWD_IO, TCK, TCKb, TCKc, TCKd, TDI, TDI2, TDI3,
		TDI4, TDO, TDO2, TDO3, TDO4, TERM_100R, TERM_135R, TERM_150R,
		TERM_160R, TERM_180R, TERM_200R, TERM_300R, TERM_50R, TERM_56R, TERM_58R, TERM_68R,
		TERM_75R, TERM_82R, TERM_NONE, TEST_RESET, TMS, TMS_RESET, TMSb, TMSc,
		TMSd, VALIDATE_SUBCHAIN, VREF1, VREF2, VREF_GLOBAL, V_IN_BANK1_LOGIC, V_IN_BANK1_THRESHOLD, V_IN_BANK2_LOGIC,
		V_IN_BANK2_THRESHOLD, V_OUT_BANK1_LOGIC, V_OUT_BANK2_LOGIC, XILINX, MELMELIA,
	}

	/// <summary>
	/// Value attached to a token by the lexer; RawText is the source text and is what ToString
	/// shows.
	/// </summary>
	internal struct LexVal
	{
		public PinmapToken Value;
		public string String;
		public uint ConstantInt;
		public decimal ConstantDecimal;
		public string RawText;
		public int yyLineNo;

		public override string ToString() => RawText;
	}

	/// <summary>
	/// Splits pinmap text into tokens: the pinmap keywords (case matters), names, integers,
	/// decimals, ":=", punctuation, and quoted strings, which come out as QUOTE STRING QUOTE.
	/// Comments run from "//" to the end of the line or between "/*" and "*/".
	/// </summary>
	internal sealed class PinmapLexer : IDisposable
	{
		private readonly string m_filename;
		private readonly Stream m_stream;
		private readonly ScanBuff m_buffer;
		private readonly Queue<LexVal> m_pending = new Queue<LexVal>();
		private int m_lineNo = 1;
		private int m_next;

		public PinmapLexer(IIoContext context, string filename)
		{
			m_filename = filename;
			m_stream = context.Open(filename, FileMode.Open, FileAccess.Read, OpenOptions.Default);
			m_buffer = ScanBuff.GetBuffer(m_stream, -2);
			m_next = m_buffer.Read();
		}

		public PinmapLexer(string contents, string filename)
		{
			m_filename = filename;
			m_buffer = ScanBuff.GetBuffer(contents);
			m_next = m_buffer.Read();
		}

		public FileLocation CurrentLocation => new FileLocation(m_filename, (uint)m_lineNo);

		public LexVal Lex()
		{
			if (m_pending.Count > 0)
			{
				return m_pending.Dequeue();
			}

			SkipSpaceAndComments();
			if (m_next == ScanBuff.EndOfFile)
			{
				return Token(PinmapToken.EOF, "");
			}

			char c = (char)m_next;
			if (char.IsLetter(c) || c == '_')
			{
				var word = ReadWhile(ch => char.IsLetterOrDigit(ch) || ch == '_');
				if (PinmapKeywords.IsKeyword(word) && Enum.TryParse(word, false, out PinmapToken keyword))
				{
					return Token(keyword, word);
				}
				var name = Token(PinmapToken.NAME, word);
				name.String = word;
				return name;
			}

			if (char.IsDigit(c))
			{
				var digits = ReadWhile(char.IsDigit);
				if (m_next == '.' && char.IsDigit(PeekAfterNext()))
				{
					Advance();
					var text = digits + "." + ReadWhile(char.IsDigit);
					var dec = Token(PinmapToken.DECIMAL, text);
					dec.ConstantDecimal = decimal.Parse(text, CultureInfo.InvariantCulture);
					return dec;
				}
				var integer = Token(PinmapToken.INTEGER, digits);
				integer.String = digits;
				if (!uint.TryParse(digits, NumberStyles.None, CultureInfo.InvariantCulture, out integer.ConstantInt))
				{
					throw new ParseException(CurrentLocation, $"Number too large: {digits}");
				}
				return integer;
			}

			Advance();
			switch (c)
			{
				case ':':
					if (m_next == '=')
					{
						Advance();
						return Token(PinmapToken.ASSIGN, ":=");
					}
					break;
				case ';': return Token(PinmapToken.SEMICOLON, ";");
				case ',': return Token(PinmapToken.COMMA, ",");
				case '.': return Token(PinmapToken.DOT, ".");
				case '(': return Token(PinmapToken.OPEN_BRACKET, "(");
				case ')': return Token(PinmapToken.CLOSE_BRACKET, ")");
				case '"': return QuotedString();
			}
			return Token(PinmapToken.INVALID, c.ToString());
		}

		private LexVal QuotedString()
		{
			var open = Token(PinmapToken.QUOTE, "\"");
			var sb = new StringBuilder();
			while (m_next != '"')
			{
				if (m_next == ScanBuff.EndOfFile || m_next == '\n')
				{
					throw new ParseException(CurrentLocation, "Unterminated string");
				}
				char c = (char)m_next;
				Advance();
				if (c == '\\' && m_next != ScanBuff.EndOfFile)
				{
					char e = (char)m_next;
					Advance();
					c = e == 'n' ? '\n' : e == 'r' ? '\r' : e == 't' ? '\t' : e;
				}
				sb.Append(c);
			}
			Advance();
			var str = Token(PinmapToken.STRING, sb.ToString());
			str.String = sb.ToString();
			m_pending.Enqueue(str);
			m_pending.Enqueue(Token(PinmapToken.QUOTE, "\""));
			return open;
		}

		private LexVal Token(PinmapToken value, string text) =>
			new LexVal { Value = value, RawText = text, yyLineNo = m_lineNo };

		private void SkipSpaceAndComments()
		{
			while (true)
			{
				if (m_next != ScanBuff.EndOfFile && char.IsWhiteSpace((char)m_next))
				{
					Advance();
				}
				else if (m_next == '/' && PeekAfterNext() == '/')
				{
					while (m_next != ScanBuff.EndOfFile && m_next != '\n')
					{
						Advance();
					}
				}
				else if (m_next == '/' && PeekAfterNext() == '*')
				{
					Advance();
					Advance();
					while (m_next != ScanBuff.EndOfFile && !(m_next == '*' && PeekAfterNext() == '/'))
					{
						Advance();
					}
					Advance();
					Advance();
				}
				else
				{
					return;
				}
			}
		}

		private string ReadWhile(Func<char, bool> accept)
		{
			var sb = new StringBuilder();
			while (m_next != ScanBuff.EndOfFile && accept((char)m_next))
			{
				sb.Append((char)m_next);
				Advance();
			}
			return sb.ToString();
		}

		private void Advance()
		{
			if (m_next == '\n')
			{
				m_lineNo++;
			}
			if (m_next != ScanBuff.EndOfFile)
			{
				m_next = m_buffer.Read();
			}
		}

		/// <summary>The character after the next one, without consuming either.</summary>
		private char PeekAfterNext()
		{
			int pos = m_buffer.Pos;
			int c = m_buffer.Read();
			m_buffer.Pos = pos;
			return c == ScanBuff.EndOfFile ? '\0' : (char)c;
		}

		public void Dispose()
		{
			m_stream?.Dispose();
		}
	}
}
