/*
 * Serialises connection items into a "CONNECTION LIST" block that ends with "END;".
 * ConnectionListWriter copies its items once when it is constructed. Write then emits
 * device-to-device connections, then pin-to-pin connections, each in a sorted order. When a
 * context board is present, it also emits grouped passive-device assignments. DeviceRefComparer
 * orders device references: null sorts first, then board name is compared case-insensitively, then
 * Reference is compared with NumStringComparer. The constructor used decides whether NOTE clauses
 * are written and which board, if any, reference formatting is relative to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Preamble;

namespace MELMELIA.ProjectClasses.Writing
{
	sealed class DeviceRefComparer : IComparer<DeviceRef>
	{
		/// <summary>
		/// The private constructor leaves Instance as the only way to obtain a comparer.
		/// </summary>
		DeviceRefComparer()
		{
		}

		public static DeviceRefComparer Instance { get; } = new();

		public int Compare(DeviceRef x, DeviceRef y)
		{
			// When x == y holds, including both being null, the result is 0. This means the next
			// two checks only handle exactly one null, and that null sorts before any reference.
			if (x == y)
				return 0;
			if (x == null)
				return -1;
			if (y == null)
				return 1;

			// Board name decides first, so references on board "a" all precede those on board "B"
			// whatever their Reference values.
			var boardNameCompare = StringComparer.InvariantCultureIgnoreCase.Compare(x.BoardName, y.BoardName);
			if (boardNameCompare != 0)
				return boardNameCompare;

			return NumStringComparer.Instance.Compare(x.Reference, y.Reference);
		}
	}

	class ConnectionListWriter : IPreambleWriter
	{
		/// <summary>
		/// Materialised with ToList in the constructor, so every OfType pass in Write sees the same
		/// snapshot and the source query is not re-run.
		/// </summary>
		readonly IEnumerable<IConnectionListItem> m_connections;
		readonly Board m_contextBoard;
		/// <summary>
		/// Gates NOTE clauses on device and pin connections only; passive devices use the board's
		/// ContainsFullInfo instead.
		/// </summary>
		readonly bool m_writeFullInfo;

		public ConnectionListWriter(IEnumerable<IConnectionListItem> items)
			: this(items, null, true)
		{ }

		/// <summary>
		/// Project-level lists have no context board, so they never get a passive-device section,
		/// and they carry notes only from compat version FullBoardFile onward.
		/// </summary>
		public ConnectionListWriter(Project project)
			: this(project.InterBoardConnections, null,
				project.CircuitCompatVersion >= ProjectCompatVersion.FullBoardFile)
		{ }

		/// <summary>
		/// Passing the board makes reference output board-relative and enables the passive-device
		/// section.
		/// </summary>
		public ConnectionListWriter(Board board)
			: this(board.IntraBoardConnections, board,
				board.ContainsFullInfo)
		{ }

		public ConnectionListWriter(IEnumerable<IConnectionListItem> items, Board board, bool writeFullInfo)
		{
			m_connections = items.ToList();
			m_contextBoard = board;
			m_writeFullInfo = writeFullInfo;
		}

		public void Write(WriteContext writer)
		{
			writer.WriteLine("CONNECTION LIST");
			writer.IncreaseIndent();

			WriteConnections(writer);
			// Passive devices are grouped and formatted against the board's own info, so they need
			// a context board.
			if (m_contextBoard != null) {
				WritePassiveDevices(writer);
			}

			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}

		void WriteConnections(WriteContext writer)
		{
			// Sorting by source then target reference makes the output independent of the order
			// items were added.
			var devConns =
				m_connections.OfType<ConnectDevices>()
					.OrderBy(c => c.DeviceFrom, DeviceRefComparer.Instance).ThenBy(c => c.DeviceTo, DeviceRefComparer.Instance);
			foreach (var conn in devConns) {
				WriteConnectDevices(writer, conn);
			}

			var pinConns =
				m_connections.OfType<ConnectPins>()
					.OrderBy(c => c.PinFrom, PinRefComparer.Instance).ThenBy(c => c.PinTo, PinRefComparer.Instance);
			foreach (var conn in pinConns) {
				WriteConnectPins(writer, conn);
			}
		}

		void WriteConnectDevices(WriteContext writer, ConnectDevices cnxn)
		{
			// The pieces accumulate into one line through BuildLine, and only FlushLine emits it.
			// For example, "CONNECT DEVICE x TO y, NOWARN, DISABLE;".
			writer.BuildLine("CONNECT DEVICE " + cnxn.DeviceFrom.OutputFormat(m_contextBoard) +
				" TO " + cnxn.DeviceTo.OutputFormat(m_contextBoard));

			if (cnxn.NoWarn)
				writer.BuildLine(", NOWARN");
			if (!cnxn.Enabled)
				writer.BuildLine(", DISABLE");
			if (m_writeFullInfo && cnxn.Note.Length > 0)
				writer.BuildLine(", NOTE := " + WriteContext.QuoteString(cnxn.Note));

			writer.BuildLine(";");
			writer.FlushLine();
		}

		void WriteConnectPins(WriteContext writer, ConnectPins cnxn)
		{
			// Pin connections that came from an external hardware file are skipped entirely, so
			// they are not written back here.
			if (cnxn.FromExternalHardwareFile)
				return;

			var buffer = new StringBuilder();
			buffer.Append("CONNECT PINS " + cnxn.PinFrom.OutputFormat(m_contextBoard) +
				" TO " + cnxn.PinTo.OutputFormat(m_contextBoard));

			if (!cnxn.Enabled)
				buffer.Append(", DISABLE");
			if (m_writeFullInfo && cnxn.Note.Length > 0)
				buffer.Append(", NOTE := " + WriteContext.QuoteString(cnxn.Note));
			buffer.Append(";");
			writer.WriteLine(buffer.ToString());
		}

		void WritePassiveDevices(WriteContext writer)
		{
			var pdds = m_connections.OfType<ConnectPDD>();
			// With full info the note is part of the grouping key, so devices that differ only in
			// note stay on separate lines. Without full info they merge, and no note is written
			// anyway.
			var pddsGrouped = m_contextBoard.ContainsFullInfo ?
				GroupWithNotes() : GroupWithoutNotes();
			// Groups are ordered by their first member's file, then by that member's reference.
			var groupedData =
				pddsGrouped
					.OrderBy(g => (string)g[0].Filename, IO.PathUtils.PathComparer)
					.ThenBy(g => g[0].Reference, DeviceRefComparer.Instance);

			IEnumerable<List<ConnectPDD>> GroupWithoutNotes() =>
				pdds
					.GroupBy(d => (d.Filename, d.NoWarn))
					.Select(g => g.ToList());

			IEnumerable<List<ConnectPDD>> GroupWithNotes() =>
				pdds
					.GroupBy(d => (d.Filename, d.NoWarn, d.Note))
					.Select(g => g.ToList());

			var buffer = new StringBuilder();
			foreach (var passiveGroup in groupedData) {
				var cnxn = passiveGroup[0];
				var file = cnxn.Filename;
				var noWarn = cnxn.NoWarn;
				var note = cnxn.Note;
				// References within a group are sorted and joined. For example, R1 and R2 sharing
				// one file give R1, R2 := "file";.
				var refs =
					passiveGroup
						.OrderBy(d => d.Reference, DeviceRefComparer.Instance)
						.Select(d => WriteContext.QuotePreambleName(d.Reference.Reference))
						.StringJoin(", ");

				buffer.Append($"{refs} := {WriteContext.QuoteString((string)file)}");
				if (noWarn)
					buffer.Append(", NOWARN");
				if (m_contextBoard.ContainsFullInfo && note.Length > 0)
					buffer.Append($", NOTE := {WriteContext.QuoteString(note)}");
				buffer.Append(";");
				writer.WriteLine(buffer.Take());
			}
		}
	}
}
