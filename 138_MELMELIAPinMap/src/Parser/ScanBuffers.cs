using System.Collections.Generic;
using System.IO;
using System.Text;

namespace MELMELIA.PinMap.Parser
{
	/// <summary>A buffer over a string held in memory.</summary>
	public class StringBuffer : ScanBuff
	{
		private readonly string m_text;
		private int m_pos;

		public StringBuffer(string source)
		{
			m_text = source ?? string.Empty;
		}

		public override int Pos
		{
			get => m_pos;
			set => m_pos = value;
		}

		public override int Read() => m_pos < m_text.Length ? m_text[m_pos++] : EndOfFile;

		public override string GetString(int begin, int limit)
		{
			if (limit > m_text.Length)
				limit = m_text.Length;
			return begin >= limit ? string.Empty : m_text.Substring(begin, limit - begin);
		}
	}

	/// <summary>A buffer over a list of lines, read as if each ended with a newline.</summary>
	public class LineBuffer : StringBuffer
	{
		public LineBuffer(IList<string> source)
			: base(Join(source))
		{
		}

		private static string Join(IList<string> lines)
		{
			var sb = new StringBuilder();
			foreach (var line in lines)
				sb.Append(line).Append('\n');
			return sb.ToString();
		}
	}

	/// <summary>
	/// A buffer over a stream, decoded by the reader <see cref="BlockReaderFactory"/> picks
	/// (byte-order mark, else the fallback code page; -1 reads raw bytes, -2 guesses).
	/// </summary>
	public class BuildBuffer : StringBuffer
	{
		public BuildBuffer(Stream source)
			: this(source, -1)
		{
		}

		public BuildBuffer(Stream source, int fallbackCodePage)
			: base(ReadAll(BlockReaderFactory.Get(source, fallbackCodePage)))
		{
		}

		private static string ReadAll(BlockReader reader)
		{
			var sb = new StringBuilder();
			var block = new char[4096];
			int n;
			while ((n = reader(block, 0, block.Length)) > 0)
				sb.Append(block, 0, n);
			return sb.ToString();
		}
	}

	/// <summary>
	/// Guesses the encoding of a stream without a byte-order mark: -1 when every byte is 7-bit
	/// ASCII, 65001 when the high bytes form valid UTF-8 sequences, 0 (the default code page)
	/// otherwise.
	/// </summary>
	public class Guesser
	{
		private readonly Stream m_stream;

		public Guesser(Stream stream)
		{
			m_stream = stream;
		}

		public int GuessCodePage()
		{
			bool highBytes = false;
			int b;
			while ((b = m_stream.ReadByte()) >= 0)
			{
				if (b < 0x80)
					continue;
				highBytes = true;
				int follow = b >= 0xC2 && b < 0xE0 ? 1 : b >= 0xE0 && b < 0xF0 ? 2 : b >= 0xF0 && b < 0xF5 ? 3 : -1;
				if (follow < 0)
					return 0;
				for (int i = 0; i < follow; i++)
				{
					int c = m_stream.ReadByte();
					if (c < 0x80 || c > 0xBF)
						return 0;
				}
			}
			return highBytes ? 65001 : -1;
		}
	}
}
