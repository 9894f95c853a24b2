#pragma warning disable 162

using System;
using System.Globalization;
using System.Runtime.ExceptionServices;
using MELMELIA.Common;

namespace MELMELIA.Bsdl
{
	partial class BsdlLexer : BSDLFlexLexer
	{
		public event System.Action<Error> OnErrorMessage;

		bool m_disposed = false;
		string m_filename; // For debugging purposes, but not used for opening or reporting
		string m_displayFilename;
		bool m_strict;

		Common.MmapFile m_mmap = null;
		unsafe sbyte* m_fileptr;
		unsafe sbyte* m_fileend;

		// BSDL String state used when lexing BSDL strings.
		bool m_inBsdlStr;
		unsafe yy_buffer_state* m_saveBuffer;
		int m_saveLineNo;
		int m_saveStartCondition;
		BsdlString m_currentBsdlStr;
		int m_bsdlStrOffset;

		public BsdlLexVal LexVal;

		unsafe void OpenFile(IIoContext ioContext, string filename)
		{
			m_mmap = ioContext.Map(filename, true);
			m_fileptr = (sbyte*)m_mmap.Address;
			// The length is truncated to int, so the end pointer is only correct for files under 2
			// GB.
			unchecked { m_fileend = (sbyte*)m_mmap.Address + (int)m_mmap.Length; }
		}

		void Close()
		{
			if (m_mmap != null)
			{
				m_mmap.Dispose();
				m_mmap = null;
			}
		}

		unsafe void ConvertReal()
		{
			string s = InteropUtils.StringFromAnsi(yytext);
			try
			{
			    NumberStyles numberStyle = NumberStyles.AllowDecimalPoint;
				LexVal.RealVal = Double.Parse(s, numberStyle, NumberFormatInfo.InvariantInfo);
			}
			catch (FormatException)
			{
				Error err = new Error(Location, "Invalid real number format: " + s);
				if (OnErrorMessage != null) { OnErrorMessage(err); }
			}
		}

		unsafe void ConvertRealExp(bool invalid)
		{
			if (invalid && m_strict)
			{
				Error err = new Error(Location, "Invalid real number format: '{0}'.", InteropUtils.StringFromAnsi(yytext));
				if (OnErrorMessage != null) { OnErrorMessage(err); }
			}
			string s = InteropUtils.StringFromAnsi(yytext);
			try
			{
				NumberStyles numberStyle = NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent;
				LexVal.RealVal = Double.Parse(s, numberStyle, NumberFormatInfo.InvariantInfo);
			}
			catch (FormatException)
			{
				Error err = new Error(Location, "Invalid real number format: " + s);
				if (OnErrorMessage != null) { OnErrorMessage(err); }
			}
		}

		public unsafe BsdlLexer(IIoContext ioContext, string filename, string displayFilename, bool strict)
			: base(0, 0) // Tell FlexLexer not to set the streams, we'll do it manually
		{
			m_strict = strict;
			m_inBsdlStr = false;
			m_currentBsdlStr = null;
			// Set only after every step succeeds; any exception on the way disposes whatever was
			// already opened before propagating.
			bool suppressException = false;
			try
			{
				m_filename = filename;
				m_displayFilename = displayFilename;
				OpenFile(ioContext, filename);
				LexVal.QuotedString = Module1.stringBufCreate(64);
				// The initial start condition follows strictness: lax accepts keywords from every
				// 1149 version at once.
				if (strict) ModeStrict(); else ModeLax();
				suppressException = true;
			}
			finally { if (!suppressException) { Dispose(); } }
		}

		unsafe void Dispose()
		{
			if (!m_disposed)
			{
				m_disposed = true;
				if (LexVal.QuotedString != null)
				{
					Module1.stringBufDestroy(LexVal.QuotedString);	// Only assigned once created
					LexVal.QuotedString = null;
				}
				FreeBuffers();
				Close();
			}
		}

		public override int lineno()
		{
			// Inside an embedded string the line is worked out from the offset within that string,
			// so errors point at the source line rather than the scanner's own count.
			if (m_inBsdlStr)
			{
				return m_currentBsdlStr.GetLineNo(m_bsdlStrOffset);
			}
			else { return yylineno; }
		}

		/// <summary>
		/// Returns the current location for error messaging
		/// </summary>
		public FileLocation Location
		{
			get { return new FileLocation(m_displayFilename, (uint)lineno()); }
		}

		/// <summary>
		/// Returns the file that is being processed by the lexer.
		/// </summary>
		public string Filename
		{
			get { return m_filename; }
		}

		/// <summary>
		/// Processes a BSDL string., putting the lexer into the appropriate mode.
		/// </summary>
		public unsafe void ProcessString(BsdlString str, BsdlLexerStringType startState)
		{
			// Line, current buffer and start condition are saved so scanning of the enclosing file
			// can resume after the string.
			m_saveLineNo = lineno();
			yy_buffer_state* aaaaa;
			yy_buffer_state** aaaaaa = yy_buffer_stack;
			if (aaaaaa != null) {
				aaaaa = aaaaaa[yy_buffer_stack_top];
			} else {
				aaaaa = null;
			}
			m_saveBuffer = aaaaa;
			// yy_start holds 2 * condition + 1, so yy_start 25 gives condition 12.
			m_saveStartCondition = (yy_start - 1) / 2;
			m_currentBsdlStr = str;
			m_bsdlStrOffset = 0;
			m_inBsdlStr = true;
			// The buffer is sized two past the string length, leaving room for the two
			// end-of-buffer characters flex needs; with no input file it is filled from the
			// string.
			yy_switch_to_buffer(yy_create_buffer(null, str.Left + 2));
			switch(startState) {
			case BsdlLexerStringType.BSDL:
				// Each string kind maps to its own odd start state; an unknown kind falls back to
				// 3.
				yy_start = 5;
				break;
			case BsdlLexerStringType.ALPHANUM:
				yy_start = 7;
				break;
			case BsdlLexerStringType.BINARY:
				yy_start = 9;
				break;
			case BsdlLexerStringType.BLDN:
				yy_start = 11;
				break;
			case BsdlLexerStringType.DEVICE:
				yy_start = 13;
				break;
			case BsdlLexerStringType.ENTITY:
				yy_start = 15;
				break;
			case BsdlLexerStringType.PACKAGE:
				yy_start = 17;
				break;
			case BsdlLexerStringType.PIN:
				yy_start = 19;
				break;
			default:
				yy_start = 3;
				break;
			}
		}

		/// <summary>
		/// Restricts the lexer to only understand keywords from BSDL 1990 where there is ambiguity.
		/// </summary>
		public void Mode1990()
		{
			yy_start = 23;
		}

		/// <summary>
		/// Allows the lexer to understand keywords from any version of 1149 at the same time.
		/// </summary>
		public void ModeLax()
		{
			yy_start = 25;
		}

		/// <summary>
		/// Changes the lexer into a "Package strict" mode, where we are allowing both standards interpretations.
		/// </summary>
		/// <returns>An opaque value that MUST be passed to RestoreMode exactly once</returns>
		public int ModePackage()
		{
			// Returns the condition number rather than yy_start; RestoreMode turns it back with m
			// * 2 + 1, e.g. 12 becomes 25.
			int oldMode = (yy_start - 1) / 2;
			yy_start = 21;
			return oldMode;
		}

		public void RestoreMode(int m)
		{
			yy_start = m * 2 + 1;
		}

		/// <summary>
		/// Scanner echo output is thrown away.
		/// </summary>
		protected override unsafe void LexerOutput(sbyte* buf, int size)
		{
		}

		protected override unsafe void LexerError(sbyte* msg)
		{
			Error err = new Error(Location, InteropUtils.StringFromAnsi(msg));
			if (OnErrorMessage != null) { OnErrorMessage(err); }
		}
		
		// m_saveBuffer can be set outside our object, in the bsdl.yxx code
		// so it will be cleaned up from Dispose().
		// However yy_delete_buffer() enforces that we delete the toplevel stack
		// buffer ourselves. Sigh.
		unsafe void FreeBuffers()
		{
			yy_buffer_state** aaaaa = yy_buffer_stack;
			if (aaaaa != null) {
				yy_buffer_state* topOfStack = aaaaa[yy_buffer_stack_top];
				yy_buffer_state* a = topOfStack;
				if (a != null) {
					yy_delete_buffer(a);
					// We just deleted this through Dispose(), set it to null
					// so that future Dispose() calls cause no problems.
					yy_buffer_stack[yy_buffer_stack_top] = null;
				}
			}
			if (m_saveBuffer != null) {
				yy_delete_buffer(m_saveBuffer);
				m_saveBuffer = null;
			}
			// Makes the scanner set itself up again before any further scanning after its buffers
			// are freed.
			yy_init = 1;
		}

		[HandleProcessCorruptedStateExceptions]
		override protected void Dispose(bool disposing)
		{
			if (disposing) {
				try {
					Dispose();
				} finally {
					base.Dispose(true);
				}
			} else {
				base.Dispose(false);
			}
		}
	}

}
#pragma warning restore 162
