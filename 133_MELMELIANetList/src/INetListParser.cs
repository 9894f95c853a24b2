using System;
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList
{
	/// <summary>
	/// A reader for one netlist format: Parse fills the board from the file, then the BOM data,
	/// warnings, auxiliary files and source path describe what was read.
	/// </summary>
	public interface INetListParser : IDisposable
	{
		string FormatDescription { get; }

		bool IsBomCapable { get; }

		NetlistBomData BomData { get; }

		IEnumerable<Warning> ProjectWarnings { get; }

		IEnumerable<Warning> ParserWarnings { get; }

		IEnumerable<MelmeliaFile> AuxiliaryFiles { get; }

		string SourcePath { get; }

		ArgumentCollection Arguments { get; set; }

		void Parse(IIoContext ioContext, string filename, NCBoard board);
	}
}
