using System;
using System.Collections.Generic;

using ScintillaNet;

using MELMELIA.Common;

namespace MELMELIA.Controls.FileEditors.Highlighter
{
	//Character set helpers
	internal class CharacterSet
	{
		/// <summary>
		/// Only 7-bit values are tracked individually; any byte at or above this limit gets the
		/// set's ExtraChars answer instead.
		/// </summary>
		const int CharLimit = 128;

		public bool[] Chars
		{
			get;
		}
		/// <summary>
		/// Answer for bytes 128 and up, so UTF-8 lead and continuation bytes can be counted as part
		/// of a set without listing them.
		/// </summary>
		public bool ExtraChars
		{
			get;
		}

		private CharacterSet(bool[] chars, bool extraChars)
		{
			Chars = chars;
			ExtraChars = extraChars;
		}

		/// <summary>
		/// Each char must be in 1..127; zero or anything at or above CharLimit throws, so a set
		/// cannot include the NUL byte.
		/// </summary>
		public CharacterSet(string chars, bool extraChars = false)
		{
			Chars = new bool[CharLimit];
			foreach (char c in chars)
			{
				int i = (int)c;
				if (i <= 0 || i >= CharLimit)
				{
					throw new ArgumentException("Char " + c + " is out of range");
				}
				Chars[i] = true;
			}
			ExtraChars = extraChars;
		}
		/// <summary>
		/// Inclusive range, so ('0', '9') marks ten entries; a range reaching 128 or more throws.
		/// </summary>
		public CharacterSet(char min, char max, bool extraChars = false)
		{
			Chars = new bool[CharLimit];
			for (char c = min; c <= max; c++)
			{
				int i = (int)c;
				if (i <= 0 || i >= CharLimit)
				{
					throw new ArgumentException("Char " + c + " is out of range");
				}
				Chars[i] = true;
			}
			ExtraChars = extraChars;
		}

		/// <summary>
		/// A byte is in the result if either input holds it, and ExtraChars is likewise ORed, so
		/// '_' with extras keeps high bytes in word sets.
		/// </summary>
		public static CharacterSet Union(CharacterSet a, CharacterSet b)
		{
			bool[] chars = new bool[CharLimit];
			for (int i = 0; i < CharLimit; i++)
			{
				chars[i] = a.Chars[i] || b.Chars[i];
			}
			bool extraChars = a.ExtraChars || b.ExtraChars;
			return new CharacterSet(chars, extraChars);
		}

		/// <summary>
		/// Static initialisers run in textual order, so Letters and Alphanumerics must stay below
		/// the sets they combine.
		/// </summary>
		public static CharacterSet LowerCase = new CharacterSet('a', 'z');
		public static CharacterSet UpperCase = new CharacterSet('A', 'Z');
		public static CharacterSet Letters = Union(LowerCase, UpperCase);
		public static CharacterSet Digits = new CharacterSet('0', '9');
		public static CharacterSet Alphanumerics = Union(Letters, Digits);

		public bool this[byte b]
		{
			get
			{
				if (b < 0 || b >= CharLimit)
				{
					return ExtraChars;
				}
				return Chars[b];
			}
		}
	}

	/// <summary>
	/// Wrapper joining an <see cref="ILanguageLexer"/> to a <see cref="Scintilla"/> control.
	/// </summary>
	public class ContainerLexer
	{
		private readonly Scintilla m_scintilla;
		private readonly ILanguageLexer m_lexer;

		/// <summary>
		/// Scintilla fold levels are stored offset by this base, so lexer levels start at zero and
		/// the base is added or removed at the control boundary.
		/// </summary>
		public const int BaseFoldLevel = 1024;

		public ContainerLexer(Scintilla editor)
		{
			m_scintilla = editor;
			var lang = editor.ConfigurationManager.Language;
			if (lang == "xjease")
			{
				m_lexer = new XJEaseLexer();
			}

			// Set up custom lexer
			m_lexer?.SetKeywords(id => m_scintilla.Lexing.Keywords[id]);
		}

		public void OnStyleNeeded(object sender, StyleNeededEventArgs e)
		{
			// Sender must be correct, that is we should be associated with this particular Scintilla control
			if(sender != m_scintilla)
			{
				return;
			}

			// Do nothing if not enabled
			if(m_lexer == null)
			{
				return;
			}

			try
			{
				//	Range of text to consider for colourising with Lex. Uses a byte rather than character
				//	index within the buffer, normally you won't have to worry about this.
				Line sline = e.Range.StartingLine;
				// Restyling starts one line back so a fold header or open construct on the
				// previous line is seen again; line zero has nothing before it.
				if (sline.Number > 0)
				{
					sline = sline.Previous;
				}
				int start = sline.StartPosition;
				var range = new Range(start, e.Range.End, m_scintilla);

				//	Styled text is two bytes per code point. First is the text's numeric value, second is the current style.
				byte[] styledText = range.StyledText;
				// Two bytes per position, so e.g. 20 styled bytes give 10 positions; the last
				// position is dropped from the raw text.
				byte[] rawText = new byte[styledText.Length / 2 - 1];
				for (int i = 0; i < rawText.Length; i++)
				{
					rawText[i] = styledText[2 * i];
				}

				//	Initial fold level from the line state, initial style from the preceding character
				int initLevel = range.StartingLine.FoldLevel - BaseFoldLevel;
				int initStyle = 0;
				// The style of the byte just before the range lets a comment or string already
				// open carry on; at position zero the lexer starts from default.
				if (start != 0)
				{
					var prevchar = new Range(start - 1, start, m_scintilla);
					var pcarr = prevchar.StyledText;
					// Index 1 is the style byte of the single preceding position.
					initStyle = pcarr[1];
				}

				IEnumerable<Token> tokens = m_lexer.Colour(rawText, initStyle, true);
				foreach (var item in tokens)
				{
					// Token offsets are relative to the raw buffer, so they are shifted by the
					// range start to get document positions.
					Range prange = new Range(range.Start + item.Start, range.Start + item.End, m_scintilla);
					prange.SetStyle(item.Style);
				}

				// Fold reuses the same tokens, so Colour must return a collection that can be
				// enumerated again rather than a one-shot sequence.
				IEnumerable<LineInfo> lineOperations = m_lexer.Fold(rawText, sline.Number, initLevel, tokens);
				foreach (var op in lineOperations)
				{
					Line zline = m_scintilla.Lines[op.LineNumber];
					// A collapsed line that stops being a header is expanded first, otherwise the
					// lines it hid would stay hidden with no fold point left to open them.
					if(zline.IsFoldPoint && !zline.FoldExpanded && !op.IsHeader)
					{
						//	Hack to make folded lines show
						zline.ToggleFoldExpanded();
					}
					zline.IsFoldPoint = op.IsHeader;
					zline.FoldLevel = op.Level + BaseFoldLevel;
					zline.IsFoldWhitespace = op.IsWhitespace;
				}
			}
			catch(Exception ex)
			{
				// Styling failures are logged and swallowed so one bad pass does not break the
				// editor's event handler.
				OutputSource.Log.WriteLine("OnStyleNeeded failure:");
				OutputSource.Log.WriteLine(ex.Dump());
			}
		}
	}

	/// <summary>
	/// Return value of ILanguageLexer.Fold
	/// </summary>
	public struct LineInfo
	{
		/// <summary>
		/// Absolute line number this operation applies to
		/// </summary>
		public int LineNumber
		{
			// Line index in the whole document, not relative to the styled range.
			get; }

		/// <summary>
		/// Absolute fold level of this line. Basefoldlevel will be added to this!
		/// </summary>
		public int Level
		{
			get; }

		/// <summary>
		/// If set, this is treated as if it were whitespace while determining whether it should be a fold point
		/// </summary>
		public bool IsWhitespace
		{
			get; }

		/// <summary>
		/// If set, this line is considered to be a header
		/// </summary>
		public bool IsHeader
		{
			get; }

		public LineInfo(int line, int level, bool ws, bool header)
		{
			LineNumber = line;
			Level = level;
			IsWhitespace = ws;
			IsHeader = header;
		}
	}

	/// <summary>
	/// Return value of ILanguageLexer.Colour
	/// </summary>
	public struct Token
	{
		/// <summary>
		/// Start is inclusive and End exclusive, both offsets into the buffer given to Colour.
		/// </summary>
		public readonly int Start;
		public readonly int End;
		public readonly int Style;

		public Token(int start, int end, int style)
		{
			Start = start;
			End = end;
			Style = style;
		}
	}
}
