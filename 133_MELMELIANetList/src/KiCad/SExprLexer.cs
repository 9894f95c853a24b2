using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.NetList.KiCad
{
	/// <summary>
	/// Splits a KiCad netlist into brackets and atoms. An unquoted atom that spells a keyword is
	/// returned as that keyword's token; quoted strings are always plain atoms.
	/// </summary>
	internal sealed class SExprLexer : IDisposable
	{
		private static readonly Dictionary<string, SExprToken> s_keywords = BuildKeywords();

		private readonly TextReader m_reader;
		private readonly string m_filename;
		private int m_line = 1;

		public SExprLexer(IIoContext ioContext, string filename)
		{
			m_filename = filename;
			m_reader = new StreamReader(ioContext.Open(filename, FileAccess.Read, true), Encoding.UTF8);
		}

		/// <summary>
		/// The last token as written in the file, without quotes.
		/// </summary>
		public string RawText { get; private set; } = "";

		public FileLocation CurrentLocation => new FileLocation(m_filename, (uint)m_line);

		public SExprToken NextToken()
		{
			bool quoted;
			SExprToken token = Read(out quoted);
			if (token == SExprToken.Atom && !quoted && s_keywords.TryGetValue(RawText, out SExprToken keyword))
			{
				return keyword;
			}
			return token;
		}

		/// <summary>
		/// The text of the next atom, keyword spelling included; null when a bracket or the end of
		/// the file comes instead.
		/// </summary>
		public string ReadIdentifier()
		{
			return Read(out _) == SExprToken.Atom ? RawText : null;
		}

		private SExprToken Read(out bool quoted)
		{
			quoted = false;
			int c;
			while ((c = m_reader.Peek()) != -1 && char.IsWhiteSpace((char)c))
			{
				ReadChar();
			}

			if (c == -1)
			{
				RawText = "";
				return SExprToken.EOF;
			}

			if (c == '(' || c == ')')
			{
				ReadChar();
				RawText = ((char)c).ToString();
				return c == '(' ? SExprToken.Open : SExprToken.Close;
			}

			var text = new StringBuilder();
			if (c == '"')
			{
				quoted = true;
				ReadChar();
				while (true)
				{
					c = ReadChar();
					if (c == -1)
					{
						throw new ParseException(CurrentLocation, "Unterminated string");
					}
					if (c == '"')
					{
						break;
					}
					if (c == '\\')
					{
						int escaped = ReadChar();
						if (escaped == -1)
						{
							throw new ParseException(CurrentLocation, "Unterminated string");
						}
						c = escaped;
					}
					text.Append((char)c);
				}
			}
			else
			{
				while ((c = m_reader.Peek()) != -1 && !char.IsWhiteSpace((char)c) && c != '(' && c != ')' && c != '"')
				{
					text.Append((char)ReadChar());
				}
			}

			RawText = text.ToString();
			return SExprToken.Atom;
		}

		private int ReadChar()
		{
			int c = m_reader.Read();
			if (c == '\n')
			{
				m_line++;
			}
			return c;
		}

		private static Dictionary<string, SExprToken> BuildKeywords()
		{
			var keywords = new Dictionary<string, SExprToken>(StringComparer.Ordinal);
			foreach (SExprToken token in Enum.GetValues(typeof(SExprToken)))
			{
				if (token > SExprToken.Atom)
				{
					keywords.Add(token.ToLiteral(), token);
				}
			}
			return keywords;
		}

		public void Dispose()
		{
			m_reader.Dispose();
		}
	}
}
