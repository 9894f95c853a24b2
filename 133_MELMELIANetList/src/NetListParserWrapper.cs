/*
 * Forwards every INetListParser member to the wrapped parser and adds two things to Parse. A board
 * left with neither nets nor components after parsing is rejected, and a ParseException without a
 * location is given the parsed filename.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList
{
	/// <summary>
	/// Wraps another <see cref="INetListParser"/> implementation and exposes some less frequently required
	/// methods.
	/// </summary>
	internal class NetlistParserWrapper : INetListParser
	{
		private readonly INetListParser m_parser;
		private bool m_isDisposed;


		public NetlistParserWrapper(INetListParser parser)
		{
			m_parser = Guard.AgainstNull(parser, "parser");
		}

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Disposes the wrapped parser at most once. The wrapper takes ownership of it from
		/// construction on.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!m_isDisposed)
			{
				if (disposing)
				{
					m_parser.Dispose();
				}
			}

			m_isDisposed = true;
		}

		#region INetListParser Members

		public IEnumerable<Argument> Arguments
		{
			get { return m_parser.Arguments; }
			set { m_parser.Arguments = value; }
		}

		public bool ContainedBomInfo
		{
			get { return m_parser.ContainedBomInfo; }
		}

		public string FormatDescription
		{
			get { return m_parser.FormatDescription; }
		}

		public bool IsBomCapable
		{
			get { return m_parser.IsBomCapable; }
		}

		public string SourcePath
		{
			get { return m_parser.SourcePath; }
		}

		public void Parse(IIoContext ioContext, string filename, NCBoard board)
		{
			try
			{
				m_parser.Parse(ioContext, filename, board);
				// Checked on the board after the inner parse, so an empty result from any format
				// fails the same way.
				if (!board.Nets.Any() && !board.Components.Any())
				{
					throw new ParseException("The netlist does not contain any components or nets");
				}
			}
			catch (ParseException exc)
			{
				// When a location is already set, the plain rethrow keeps the original stack.
				// Otherwise a new exception carries the filename, the same message and the
				// original inner exception, and the caught exception itself is dropped.
				FileLocation location = exc.Location;
				if (location.IsEmpty)
				{
					// Exception hasn't specified a filename - use the current file, but preserve the
					// inner exception.
					throw new ParseException(new FileLocation(filename), exc.Message, exc.InnerException);
				}
				throw;
			}
		}

		#endregion
	}
}
