using System;
using System.Runtime.Serialization;
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.NetList
{
	/// <summary>
	/// A netlist line that does not fit the format being read; the location is the reader's current
	/// line.
	/// </summary>
	[Serializable]
	public class NetListImportException : LineParseException
	{
		public NetListImportException(LineStreamReader stream) : base(stream)
		{
		}

		public NetListImportException(LineStreamReader stream, string message) : base(stream, message)
		{
		}

		public NetListImportException(LineStreamReader stream, string format, params object[] args) : base(stream, format, args)
		{
		}

		public NetListImportException(FileLocation location, string message) : base(location, message)
		{
		}

		protected NetListImportException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
