/*
 * Joins quoted-string lexer values into one native string buffer and records, for each appended
 * piece, the byte offset where it starts and the source line it came from. The constructor creates
 * the buffer sized to the first piece and records offset 0. Append(BsdlLexVal) records the current
 * length before copying in the next piece. GetLineNo maps a buffer offset back to its source line
 * using a cached position in that list. Dispose frees the native buffer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace MELMELIA.Bsdl
{
	internal class BsdlString : IDisposable
	{
		private unsafe STRINGBUF* m_buffer;

		/// <summary>
		/// Entries stay in ascending Offset order because each one is added at the buffer's current
		/// length.
		/// </summary>
		private List<BsdlStringOffset> m_lineNumbers = new List<BsdlStringOffset>();

		/// <summary>
		/// Index of the entry found by the last GetLineNo call, so lookups with rising offsets only
		/// scan forward.
		/// </summary>
		private int m_lastIndex;

		private int m_offset;

		private bool m_removeLineEnds;

		public unsafe BsdlString(BsdlLexVal val)
		{
			m_offset = 0;
			STRINGBUF* ptr = (m_buffer = Module1.stringBufCreate((uint)val.QuotedString->len));
			Module1.stringBufAppendStringBuf(ptr, val.QuotedString);
			BsdlStringOffset item = default(BsdlStringOffset);
			item.Offset = 0;
			item.LineNo = val.yyLineNo;
			m_lineNumbers.Add(item);
		}

		private void Destroy()
		{
			ReleaseBuffer();
		}

		private unsafe void ReleaseBuffer()
		{
			STRINGBUF* buffer = m_buffer;
			if (buffer != null)
			{
				Module1.stringBufDestroy(buffer);
				m_buffer = null;
			}
		}

		public unsafe sbyte* String => m_buffer->buf;

		public unsafe int Left => m_buffer->len - m_offset;

		public bool RemoveLineEnds
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_removeLineEnds;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				m_removeLineEnds = value;
			}
		}

		public unsafe void Append(sbyte ch)
		{
			Module1.stringBufAppendChar(m_buffer, ch);
		}

		public unsafe void Append(BsdlLexVal val)
		{
			BsdlStringOffset item = default(BsdlStringOffset);
			// Taken before the append so the entry marks the first byte of the new piece.
			item.Offset = m_buffer->len;
			item.LineNo = val.yyLineNo;
			m_lineNumbers.Add(item);
			Module1.stringBufAppendStringBuf(m_buffer, val.QuotedString);
		}

		public int GetLineNo(int offset)
		{
			BsdlStringOffset bsdlStringOffset = m_lineNumbers[m_lastIndex];
			// An earlier offset cannot be found by scanning forward, so the search restarts from
			// the first entry.
			if (offset < bsdlStringOffset.Offset)
			{
				m_lastIndex = 0;
			}
			if (m_lastIndex < m_lineNumbers.Count - 1)
			{
				BsdlStringOffset bsdlStringOffset2;
				do
				{
					bsdlStringOffset2 = m_lineNumbers[m_lastIndex + 1];
					// Stops at the last entry whose start is at or below the offset.
					if (offset < bsdlStringOffset2.Offset)
					{
						break;
					}
					m_lastIndex++;
				}
				while (m_lastIndex < m_lineNumbers.Count - 1);
			}
			return m_lineNumbers[m_lastIndex].LineNo;
		}

		public override unsafe string ToString()
		{
			// Reads bytes up to the terminating zero byte.
			return new string(m_buffer->buf);
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				ReleaseBuffer();
				return;
			}
			ReleaseBuffer();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
