/*
 * Extension methods that copy stream contents: one general buffered copy, and two overloads that
 * write from or read into a MemoryStream's internal buffer without a separate copy buffer.
 */
using System.IO;

namespace MELMELIA.Common
{
	public static class StreamExtensions2
	{
		public static void CopyTo(this Stream src, Stream dest)
		{
			// For a seekable source the buffer is limited to the bytes left, so 100 remaining
			// bytes gives a 100-byte buffer.
			int buflen = src.CanSeek ? (int)System.Math.Min(src.Length - src.Position, 8192) : 8192;
			byte[] buf = new byte[buflen];
			int length;
			do
			{
				length = src.Read(buf, 0, buf.Length);
				// The write runs before the length test, so the last zero-length read causes a
				// zero-length write and then ends the loop.
				dest.Write(buf, 0, length);
			}
			while (length != 0);
		}

		public static void CopyTo(this MemoryStream src, Stream dest)
		{
			// Writes from the current position to the end; the source position does not move.
			dest.Write(src.GetBuffer(), (int)src.Position, (int)(src.Length - src.Position));
		}

		public static void CopyTo(this Stream src, MemoryStream dest)
		{
			if (src.CanSeek)
			{
				int startPos = (int)dest.Position;
				int end = (int)(src.Length - src.Position) + startPos;
				// Growing dest first lets the reads fill its internal buffer directly.
				dest.SetLength(end);
				for (int pos = startPos; pos < end; )
					pos += src.Read(dest.GetBuffer(), pos, end - pos);
				dest.Position = end;
			}
			else
				src.CopyTo((Stream)dest);
		}
	}
}
