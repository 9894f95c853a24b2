using System;
using System.IO;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.Preamble
{
	// A context to receive Preamble code during an export.
	// The dumping*() and buildLine() methods are primarily intended for Preamble code creation
	//   and formatting.
	public class WriteContext : IDisposable
	{
		public string   DirectoryName { get; }
		public string   Filename     { get; }
		public BaseIoContext Context  => m_ioContext.Value;        // Context in which the code will run.
		public string   Indent        { get; private set; }        // Current indentation in spaces
		public uint     LineNumber    { get; private set; }        // Number of next Preamble line

		// Private constructor called by other constructors.
		// Maintains the invariant of always providing line #, context, and indent.
		private WriteContext()
		{
			// The factory reads DirectoryName when first used, so the stream constructor's empty
			// directory is what it sees.
			m_ioContext = new Lazy<BaseIoContext>(() => new BaseIoContext(DirectoryName));
			Indent = "";
			LineNumber = 1;
		}

		/// <summary>
		/// Access and security failures are rethrown as IOException, so callers need to catch only
		/// one exception type.
		/// </summary>
		public WriteContext(string dir, string filename) : this()		// Set up a writer to a file
		{
			try
			{
				DirectoryName = dir;
				// Absolute filenames ignore dir; relative ones are joined to it, so a name like
				// "out/a.pre" lands under dir.
				Filename = PathUtils.IsAbsolute(filename) ? Path.GetFullPath(filename) : Path.Combine(dir, filename);

				m_file   = new SafeFileWriterStream(Filename);
				m_writer = new StreamWriter(m_file);
			}
			catch (UnauthorizedAccessException ex)
			{
				throw new IOException(ex.Message, ex);
			}
			catch (SecurityException ex)
			{
				throw new IOException(ex.Message, ex);
			}
		}

		public WriteContext(TextWriter writer) : this()					// Set up a writer to a TextWriter
		{
			DirectoryName = "";
			Filename = "<stream>";
			m_writer = writer;
		}

		public void Commit()	// Commit the underlying output and close the file.
		{
			FlushLine();
			// Stream-based contexts have no file, so Commit only flushes the pending built line
			// for them.
			if (m_file != null)
			{
				m_writer.Flush();
				m_file.Commit();
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			// Dispose is idempotent; a second call does nothing.
			if (m_disposed)
				return;

			if (disposing)
			{
				// Flushing must come before Close, or text pending from BuildLine would be lost.
				FlushLine();
				m_writer?.Close();
				m_file?.Close();
			}

			m_disposed = true;
		}

		public void Dispose()
		{
			Dispose(true);
		}

		// Increase the current indentation level by 2 spaces.
		public void IncreaseIndent()
		{
			Indent += IndentString;
		}

		// Decrease the current indentation level by 2 spaces.
		public void DecreaseIndent()
		{
			// At zero indent this does nothing, so an unmatched decrease never throws.
			if (Indent.StartsWith(IndentString))
				Indent = Indent.Substring(IndentString.Length);
		}

		// Write a line of Preamble code which has been built during a previous statement.
		public void WriteLine(string line)
		{
			// Any partly built line goes out first so output stays in call order.
			FlushLine();
			if (Indent.Length > 0)
				m_writer.Write(Indent);				// Add indent to the left hand side
			m_writer.WriteLine(line);

			// Embedded newlines each advance LineNumber, so "a\nb" moves it by 2: one here and one
			// for the line itself.
			int next = 0;
			while (true)
			{
				int n = line.IndexOf('\n', next);
				if (n < 0)
					break;
				LineNumber++;
				next = n + 1;
			}

			++LineNumber;
		}

		// Write a line of Preamble code using a printf-like interface.
		// Note: '{' and '}' characters have to be escaped, for now.
		public void WriteLine(string fmt, params object[] args)
		{
			// The text goes through string.Format, so literal braces must be doubled, as in "{{".
			WriteLine(string.Format(fmt, args));
		}

		public void WriteLine(StringBuilder sb)
		{
			WriteLine(sb.ToString());
		}

		// Write a blank line. This progresses LineNumber.
		public void BlankLine()
		{
			// Blank lines skip the indent and do not flush a pending built line.
			m_writer.WriteLine("");
			++LineNumber;
		}

		/// <summary>
		/// Text collects until FlushLine or the next WriteLine, which writes it as one indented
		/// line.
		/// </summary>
		public void BuildLine(string text)
		{
			m_lineBuilder.Append(text);
		}

		public void FlushLine()
		{
			if (m_lineBuilder.Length > 0)
				WriteLine(m_lineBuilder.Take());
		}

		/// <summary>
		/// Dumped text gets no indent, and LineNumber counts only the '\n' characters written.
		/// </summary>
		public void Dump(string text, bool trimTrailingWhitespace = false)
		{
			int linesOpen = 0;
			if (trimTrailingWhitespace)
			{
				// In the trimming case, trailing blank lines are dropped and the count covers only
				// the lines kept.
				m_writer.Write(TrimWhitespace(text, out linesOpen));
			}
			else
			{
				m_writer.Write(text);
				int next = 0;
				while (true)
				{
					int n = text.IndexOf('\n', next);
					if (n < 0)
						break;
					linesOpen++;
					next = n + 1;
				}
			}
			LineNumber += (uint)linesOpen;
		}

		public static string QuotePreambleName(string name)
		{
			// A bare name must fit the identifier pattern and must not be a keyword; otherwise it
			// is quoted.
			if (m_matchUnquotedName.IsMatch(name) && !PreambleKeywords.IsKeyword(name))
				return name;
			else
				return QuoteString(name);
		}

		public static string QuotePreamblePinNum(string name)
		{
			// Pin numbers may stay bare when they are all digits or start with letters; "1A" gets
			// quoted but "A1" does not.
			if (m_matchUnquotedPinNum.IsMatch(name) && !PreambleKeywords.IsKeyword(name))
				return name;
			else
				return QuoteString(name);
		}

		public static string QuoteLddName(string name)
		{
			if (m_matchUnquotedName.IsMatch(name) && !LddKeywords.IsKeyword(name))
				return name;
			else
				return QuoteString(name);
		}

		public static string QuoteLddPinNum(string name)
		{
			if (m_matchUnquotedPinNum.IsMatch(name) && !LddKeywords.IsKeyword(name))
				return name;
			else
				return QuoteString(name);
		}

		public static string QuoteString(string str)
		{
			// Only backslash, quote, CR and LF are escaped; every other character, tab included,
			// is copied as is.
			var sb = new StringBuilder("\"");
			for (var i = 0; i < str.Length;)
			{
				var ch = str[i++];

				switch (ch)
				{
					case '\\': sb.Append("\\\\"); break;
					case '\"': sb.Append("\\\""); break;
					case '\r': sb.Append("\\r");  break;
					case '\n': sb.Append("\\n");  break;
					default:   sb.Append(ch);     break;
				}
			}
			sb.Append("\"");
			return sb.ToString();
		}

		public string Relativise(string path)
		{
			// The trailing separator makes the result relative to the directory itself, not to its
			// parent.
			return PathUtils.IsAbsolute(path) ? PathUtils.MakeRelative(DirectoryName + Path.DirectorySeparatorChar, path) : path;
		}

		// This writes the contents of a file, calling the action with a WriteContext,
		//   and handling closing the file or throwing any exceptions.
		public static void WriteProjectFile(string directory, string filename, Action<WriteContext> action)
		{
			using (var writer = new WriteContext(directory, filename))
			{
				action(writer);
				// Commit runs only if the action returns; if it throws, Dispose closes the writer
				// without committing.
				writer.Commit();
			}
		}

		public static string TrimWhitespace(string code)
		{
			return TrimWhitespace(code, out var _);
		}

		public static string TrimWhitespace(string text, out int numLines)
		{
			int           n      = 0;
			StringBuilder sb     = null;
			int           length = text.Length;

			// Find the end of the last non-whitespace character, so trailing blank lines can be
			// cut.
			for (; length > 0; length--)
			{
				if (!char.IsWhiteSpace(text[length - 1]))
					break;
			}

			// The cut keeps the line ending of the last non-blank line; "a \n\n " gives end 3.
			var next = text.IndexOf('\n', length);
			var end  = next < 0 ? text.Length : next + 1;

			length = 0;
			int lastWhiteEnd = 0;

			while (length < end)
			{
				bool bCrLf = false;
				int s = text.IndexOf('\n', length);

				if (s < 0)
				{
					s = end;
				}
				else
				{
					// For CRLF, s moves back to the '\r' so trimming stops before it and the pair
					// is stepped over as one.
					if (s > 0 && text[s - 1] == '\r')
					{
						--s;
						bCrLf = true;
					}
					// Only lines that end in '\n' are counted; a final unterminated line adds
					// nothing.
					n++;
				}

				int e = s;
				while (e > length && IsTrailingWhitespace(text[e - 1]))
					e--;

				// The builder is created only when some line had trailing spaces or tabs;
				// otherwise a substring of the input is returned.
				if (e < s)
				{
					if (sb == null) sb = new StringBuilder();
					sb.Append(text, lastWhiteEnd, e - lastWhiteEnd);
					// The copy restarts at the line ending, so the spaces before it are skipped.
					lastWhiteEnd = s;
				}

				if (bCrLf)
					length = s + 2;
				else
					length = s + 1;
			}

			if (lastWhiteEnd < end)
			{
				// If nothing was trimmed and nothing was cut from the end, the builder stays null
				// and the substring path handles it.
				if (lastWhiteEnd > 0 || end < text.Length)
				{
					if (sb == null) sb = new StringBuilder();
					sb.Append(text, lastWhiteEnd, end - lastWhiteEnd);
				}
			}

			numLines = n;
			if (sb == null)
				return text.Substring(0, end);
			else
				return sb.ToString();
		}

		private static bool IsTrailingWhitespace(char ch)
		{
			// Only spaces and tabs count here, so '\r' and other whitespace are never removed from
			// inside a line.
			return ch == ' ' || ch == '\t';
		}

		private const string              IndentString      = "  ";
		private static readonly Regex     m_matchUnquotedName      = new Regex("^[a-zA-Z_][0-9a-zA-Z_]*$");
		/// <summary>
		/// The pattern allows either a letter-led token or digits only, with no underscores in
		/// either.
		/// </summary>
		private static readonly Regex     m_matchUnquotedPinNum    = new Regex("^[a-zA-Z]+[0-9a-zA-Z]*$|^[0-9]+$");
		private readonly        SafeFileWriterStream m_file;
		private readonly        TextWriter m_writer;
		private readonly        Lazy<BaseIoContext> m_ioContext;
		private readonly        StringBuilder     m_lineBuilder = new StringBuilder();
		private                 bool              m_disposed;
	}
}
