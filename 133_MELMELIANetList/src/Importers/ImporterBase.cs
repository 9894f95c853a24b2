using System.Text;
using System.Text.RegularExpressions;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
	/// <summary>
	/// Base of the line-based importers: Parse opens the file as a LineStreamReader and hands it to
	/// the format's own Parse. An error raised without a location, such as a RequireMatch failure,
	/// is reported at the reader's current line.
	/// </summary>
	public abstract class ImporterBase : NetListParserBase
	{
		/// <summary>
		/// Set by the format factory; importers that know their own name override it.
		/// </summary>
		internal NetListFormat Format { get; set; } = NetListFormat.Unknown;

		public override string FormatDescription => Format.GetDescription();

		public override void Parse(IIoContext ioContext, string filename, NCBoard board)
		{
			base.Parse(ioContext, filename, board);

			using (var input = new LineStreamReader(ioContext, filename, Encoding.UTF8))
			{
				try
				{
					Parse(input);
				}
				catch (ParseException e) when (e.Location.IsEmpty)
				{
					throw new NetListImportException(input.CurrentLocation, e.Message);
				}
			}
		}

		protected abstract void Parse(LineStreamReader input);

		protected static Match RequireMatch(string text, string pattern)
		{
			return RequireMatch(text, pattern, RegexOptions.None);
		}

		/// <summary>
		/// Throws when <paramref name="text"/> does not match; a null text, the end of the file,
		/// never matches.
		/// </summary>
		protected static Match RequireMatch(string text, string pattern, RegexOptions options)
		{
			Match m = text == null ? Match.Empty : Regex.Match(text, pattern, options);
			if (!m.Success)
			{
				throw new NetListImportException(default(FileLocation), "Invalid input");
			}
			return m;
		}
	}
}
