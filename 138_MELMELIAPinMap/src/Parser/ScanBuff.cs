/*
 * Abstract character source for the scanner. Read returns ints, EndOfFile is -1, Pos gets and sets
 * the position, and GetString cuts text between two positions. GetBuffer picks a subclass from the
 * kind of source passed in.
 */
using System.IO;
using System.Collections.Generic;

namespace MELMELIA.PinMap.Parser
{
    public abstract class ScanBuff
	{
        public const int EndOfFile = -1;
        public const int UnicodeReplacementChar = '\uFFFD';
        public abstract int Pos { get; set; }

		private string fileNm;

		public abstract int Read();
		public abstract string GetString(int begin, int limit);

		/// <summary>
		/// True only after FileName has been set to a non-null value.
		/// </summary>
		public bool IsFile => fileNm != null;
		public string FileName { get => fileNm; set => fileNm = value; }
		public virtual void Mark() { }

		public static ScanBuff GetBuffer(string source) => new StringBuffer(source);
		public static ScanBuff GetBuffer(IList<string> source) => new LineBuffer(source);
		public static ScanBuff GetBuffer(Stream source) => new BuildBuffer(source);
		public static ScanBuff GetBuffer(Stream source, int fallbackCodePage) => new BuildBuffer(source, fallbackCodePage);
	}
}
