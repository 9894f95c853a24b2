/*
 * Appends one JTAG core entry to the current WriteContext line: the quoted core filename, an
 * optional BSDL package list, then flag clauses and AC settings. The noWarn and note values come
 * from the caller rather than from the core. Write only calls BuildLine, so the caller must add
 * any terminator and flush the line.
 */
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.Preamble;

namespace MELMELIA.ProjectClasses.Writing
{
	class JtagCoreWriter : IPreambleWriter
	{
		readonly JtagCore m_core;
		readonly bool m_noWarn;
		readonly string m_note;

		public JtagCoreWriter(JtagCore core, bool noWarn, string note = "")
		{
			m_core = core;
			m_noWarn = noWarn;
			m_note = note;
		}

		public void Write(WriteContext writer)
		{
			writer.BuildLine(WriteContext.QuoteString(m_core.Filename.FileName));

			if (m_core.Packages.Count > 0) {
				// Packages are joined with spaces inside one BSDL (...) clause.
				var packages = m_core.Packages.Select(p => $"PACKAGE := {WriteContext.QuoteString(p.FileName)}").StringJoin(" ");
				writer.BuildLine($", BSDL ({packages})");
			}

			if (m_noWarn)
				writer.BuildLine(", NOWARN");

			// INTERNAL_PULLS is written when there is no component, or when its BSDL reports
			// internal pulls, and is skipped only when that BSDL reports none.
			if (m_core.Component?.Bsdl.HasInternalPulls != false) {
				writer.BuildLine($", INTERNAL_PULLS := {(m_core.InternalPulls ? "TRUE" : "FALSE")}");
			}

			if (m_core.WithinMcd)
				writer.BuildLine($", CONNECT := {(m_core.ConnectPorts ? "TRUE" : "FALSE")}");

			// A note is never written for a core inside an MCD, even when one was given.
			if (m_note.Length > 0 && !m_core.WithinMcd)
				writer.BuildLine($", NOTE := {WriteContext.QuoteString(m_note)}");

			// The AC and IN clauses begin with a space rather than a comma.
			if (m_core.AcInstruction != NCInstruction.None) {
				writer.BuildLine($" AC_INSTRUCTION := {WriteContext.QuoteString(OutputFormatAttribute.ToString(m_core.AcInstruction))}");
				// With BypassFreeze the pulse and time minimums are not written, but
				// AC_IGNORE_STUCK still is.
				if (m_core.AcInstruction != NCInstruction.BypassFreeze) {
					if (m_core.AcMinPulses > 0)
						writer.BuildLine($" AC_MIN_PULSES := {m_core.AcMinPulses}");
					if (m_core.AcMinTime > 0u)
						writer.BuildLine($" AC_MIN_TIME := {m_core.AcMinTime}");
				}
				if (m_core.IgnoreDot6Stuck)
					writer.BuildLine(" AC_IGNORE_STUCK := TRUE");
			}
			if (m_core.DefaultInstruction != NCInstruction.None) {
				writer.BuildLine($" IN {WriteContext.QuoteString(OutputFormatAttribute.ToString(m_core.DefaultInstruction))}");
			}
		}
	}
}
