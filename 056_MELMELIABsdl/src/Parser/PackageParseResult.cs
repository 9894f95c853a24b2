/*
 * Bundles what parsing one file produced: the file name, the cell types found, any errors and any
 * extensions. Null error or extension lists become empty sequences, so readers can enumerate them
 * without null checks.
 */
using System.Collections.Generic;
using System.Linq;

using MELMELIA.Errors;
using MELMELIA.NetClasses;

namespace MELMELIA.Bsdl.Parser
{
	internal class PackageParseResult
	{
		public string                  Filename { get; }
		public IEnumerable<NCCellType> CellTypes { get; }
		public IEnumerable<Error>      Errors { get; }
		public IEnumerable<string>     Extensions { get; }

		public PackageParseResult(string filename, IEnumerable<NCCellType> cellTypes, IEnumerable<Error> errors = null, IEnumerable<string> extensions = null)
		{
			Filename       = filename;
			CellTypes      = cellTypes;
			Errors         = errors ?? Enumerable.Empty<Error>();
			Extensions     = extensions ?? Enumerable.Empty<string>();
		}

		/// <summary>
		/// Failure shortcut: the result has no cell types, holds only the given error and has no
		/// extensions.
		/// </summary>
		public PackageParseResult(string filename, Error error)
			: this(filename, Enumerable.Empty<NCCellType>(), new[] {error})
		{
		}
	}
}
