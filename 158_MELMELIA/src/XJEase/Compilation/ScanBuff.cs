using System.IO;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using MELMELIA.IO;

namespace MELMELIA.XJEase.Compilation {
	[PublicAPI]
	public abstract class ScanBuff {
		private string fileNm;

		/// <summary>
		/// Read returns this value at the end of the input, so a char-valued result can never match
		/// it.
		/// </summary>
		public const int EndOfFile = -1;
		/// <summary>
		/// This is U+FFFD, the Unicode replacement character, used for input that cannot be
		/// decoded.
		/// </summary>
		public const int UnicodeReplacementChar = 0xfffd;

		[UsedImplicitly]
		public abstract int Pos { get; set; }
		public abstract int Read();
		public abstract string GetString(int begin, int limit);

		/// <summary>
		/// This is true only once a file name has been set, and buffers made from strings or
		/// streams start without one.
		/// </summary>
		public bool IsFile => fileNm != null;

		public string FileName {
			get => fileNm;
			set => fileNm = value;
		}

		/// <summary>
		/// The base class does nothing here, and subclasses may override it to keep buffered text
		/// from a marked point on.
		/// </summary>
		public virtual void Mark() {}

		public static ScanBuff GetBuffer(string source) {
			return new StringBuffer(source);
		}

		/// <summary>
		/// Create a buffer on the specified list of lines.
		/// </summary>
		/// <param name="source">
		/// The list of lines to be buffered.
		/// </param>
		/// <seealso cref="LineBuffer"/>
		public static ScanBuff GetBuffer(IList<string> source) {
			return new LineBuffer(source);
		}

		/// <summary>
		/// Create a buffer on the specified stream.
		/// </summary>
		/// <param name="source">
		/// A text stream on which to build the buffer.
		/// </param>
		/// <remarks>
		/// The buffer does not wrap the <c>Stream</c>, but copies the pointer to it.
		/// </remarks>
		/// <seealso cref="BuildBuffer"/>
		public static ScanBuff GetBuffer(Stream source) {
			return new BuildBuffer(source);
		}

		/// <summary>
		/// Create a buffer on the specified stream.
		/// </summary>
		/// <param name="source">
		/// A text stream on which to build the buffer.
		/// </param>
		/// <remarks>
		/// The buffer does not wrap the <c>Stream</c>, but copies the pointer to it.
		/// </remarks>
		/// <seealso cref="BuildBuffer"/>
		public static ScanBuff GetBuffer(Stream source, int fallbackCodePage) {
			// The fallback code page is passed to the buffer for decoding the stream.
			return new BuildBuffer(source, fallbackCodePage);
		}
	}
}
