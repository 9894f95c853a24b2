/*
 * Turns a DeviceFile into device-file text. One public Write creates the target directory and
 * hands a callback to WriteProjectFile. The other wraps a TextWriter in a disposed WriteContext.
 * Both reach the private Write, which emits the comment header and the DEVICE NAME line, then the
 * sections from Sections, then "END;", then the device's code. Sections always yields header,
 * pins, disable and test coverage, in that order, and adds include files and configuration only
 * when they are non-empty. Each section writer pairs IncreaseIndent with DecreaseIndent around its
 * body and closes with "END;".
 */
using MELMELIA.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using MELMELIA.ProjectClasses.Config;
using MELMELIA.ProjectClasses.Writing;
using static MELMELIA.Preamble.WriteContext;
using MELMELIA.Common.XJInteger;
using MELMELIA.NetClasses;
using MELMELIA.Common;
using MELMELIA.Preamble;

namespace MELMELIA.ProjectClasses.Writing
{
	///<summary>Writer for device files</summary>
	public class DeviceFileWriter
	{
		readonly DeviceFile m_df;

		/// <summary>
		/// The order of this array is the order in which coverage keywords are written for a bus.
		/// </summary>
		static readonly NcTestCoverage[] WriteableCoverageValues = {
			NcTestCoverage.Input, NcTestCoverage.Output, NcTestCoverage.Outputz, NcTestCoverage.Bidir, NcTestCoverage.Gnd
		};

		/// <summary>
		/// ORs all writable flags into one mask. A bus whose coverage shares no bit with it is left
		/// out of TEST COVERAGE.
		/// </summary>
		static readonly NcTestCoverage WriteableCoverage = WriteableCoverageValues.Aggregate(NcTestCoverage.None, (a, v) => a | v);

		public DeviceFileWriter(DeviceFile deviceFile)
		{
			m_df = deviceFile;
		}

		public void Write(string fullPath, bool trimTrailingWhitespace = false)
		{
			var directory = Path.GetDirectoryName(fullPath);
			var filename = Path.GetFileName(fullPath);

			// Only directory creation goes through WrapIoExceptions here; the file itself is
			// written by WriteProjectFile through the callback.
			IO.IoHelpers.WrapIoExceptions(() => {
					if (!Directory.Exists(directory)) {
						Directory.CreateDirectory(directory);
					}
				},
				null);

			WriteProjectFile(directory, filename, context => Write(context, trimTrailingWhitespace));
		}

		public void Write(TextWriter textWriter, bool trimTrailingWhitespace = false)
		{
			using var context = new WriteContext(textWriter);
			Write(context, trimTrailingWhitespace);
		}

		///<summary>Write the given device file.</summary>
		void Write(WriteContext writer, bool trimTrailingWhitespace = false)
		{
			writer.WriteCommentHeader(m_df.Note);
			writer.WriteLine("DEVICE NAME := " + QuoteString(m_df.Name));
			writer.IncreaseIndent();

			writer.WriteSections(Sections());

			writer.DecreaseIndent();
			writer.WriteLine("END;");
			// The device's code is written after the closing "END;" of the DEVICE block, not
			// inside it.
			writer.WriteCode(m_df, trimTrailingWhitespace);
		}

		IEnumerable<PreambleSectionWriter> Sections()
		{
			yield return WriteHeader;
			yield return WritePinsSection;
			yield return WriteDisableSection;
			yield return WriteTestCoverageSection;

			if (m_df.IncludeFiles.Count > 0)
				yield return WriteIncludeFiles;

			if (m_df.Configuration.Count > 0)
				yield return WriteConfigSection;
		}

		void WriteHeader(WriteContext writer)
		{
			writer.WriteLine($"COMPAT_VERSION := {(uint) m_df.CompatVersion};");
			if (m_df.Description != null)
				writer.WriteLine($"DESCRIPTION := {QuoteString(m_df.Description)};");

			if (m_df.Author != null)
				writer.WriteLine($"AUTHOR := {QuoteString(m_df.Author)};");

			// A major version of 1, or a compat version older than MajorVersion, produces no
			// MAJOR_VERSION line.
			if (m_df.MajorVersion > 1 && m_df.CompatVersion.Value >= DeviceFileCompatVersion.MajorVersion.Value) {
				writer.WriteLine($"MAJOR_VERSION := {m_df.MajorVersion};");
			}

			if (m_df.PcolaScores != null) {
				writer.WriteLine($"PCOLA := {m_df.PcolaScores.BoardFileString};");
			}
		}

		void WritePinsSection(WriteContext writer)
		{
			writer.WriteLine("PINS");
			writer.IncreaseIndent();
			foreach (var bus in m_df.Busses) {
				WriteBus(writer, bus);
			}
			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}

		static void WriteBus(WriteContext writer, Bus bus)
		{
			// The first line takes the remainder and every later line holds eight pins. For
			// example, 20 pins give leftOver 4, so breaks fall at index 4 and index 12, producing
			// lines of 4, 8 and 8 pins. With 16 pins, leftOver is 0 and the lines hold 8 and 8.
			var leftOver = bus.Pins.Count % 8;

			var title = QuotePreambleName(bus.Name) + " := ";
			var indentWidth = title.Length;

			writer.BuildLine(title);

			for (var pinIndex = 0; pinIndex < bus.Pins.Count; pinIndex++) {
				if (pinIndex > 0) {
					if (pinIndex % 8 == leftOver) {
						writer.BuildLine(",");
						writer.FlushLine();
						// Continuation lines are padded to the width of the bus-name title, so
						// each pin column starts under the first pin.
						writer.BuildLine(new string(' ', indentWidth));
					}
					else {
						writer.BuildLine(", ");
					}
				}
				// Pins are formatted without a board context, because device files are not tied to
				// a board.
				writer.BuildLine(bus.Pins[pinIndex].OutputFormat(null));
			}

			writer.BuildLine(";");
			writer.FlushLine();
		}

		void WriteDisableSection(WriteContext writer)
		{
			writer.WriteLine("DISABLE DEVICE");
			writer.IncreaseIndent();
			foreach (var bus in m_df.Busses) {
				// Busses left at DriveValue.Normal are omitted, so the section may be empty apart
				// from its header and "END;".
				if (bus.Disable != DriveValue.Normal) {
					writer.WriteLine($"{QuotePreambleName(bus.Name)} := {OutputFormatAttribute.ToString(bus.Disable)};");
				}
			}
			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}

		void WriteTestCoverageSection(WriteContext writer)
		{
			writer.WriteLine("TEST COVERAGE");
			writer.IncreaseIndent();

			var exportable = from b in m_df.Busses
							 where (b.Coverage & WriteableCoverage) != 0
							 select b;

			foreach (var bus in exportable) {
				writer.BuildLine(QuotePreambleName(bus.Name) + " :=");
				foreach (var ctest in WriteableCoverageValues) {
					// Each matching flag is appended after ":=" as a space-separated keyword.
					// Flags outside WriteableCoverageValues are never written.
					if ((bus.Coverage & ctest) != 0)
						writer.BuildLine(" " + OutputFormatAttribute.ToString(ctest));
				}
				writer.BuildLine(";");
				writer.FlushLine();
			}

			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}

		void WriteIncludeFiles(WriteContext writer)
		{
			writer.WriteLine("// Additional files");
			writer.WriteLine("FILES");
			writer.IncreaseIndent();
			foreach (var path in m_df.IncludeFiles) {
				writer.WriteLine("{0};", QuoteString(path.FileName));
			}
			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}

		void WriteConfigSection(WriteContext writer)
		{
			writer.WriteLine("// Configuration variables");
			writer.WriteLine("FILE_CONFIG");
			writer.IncreaseIndent();

			WriteConfigValuesSection(writer);

			// Uses the same condition as the skip in WritePartSpecificDefaultsSection, so a
			// DEFAULTS block is opened only if at least one set will be written.
			bool hasPartSpecificDefaults =
				m_df.Configuration.PartSpecificDefaults.Any(ds =>
					ds.PartNumbers.Count > 0 && ds.DefaultValues.Any());

			if (hasPartSpecificDefaults) {
				WritePartSpecificDefaultsSection(writer);
			}

			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}

		void WriteConfigValuesSection(WriteContext writer)
		{
			writer.WriteLine("VALUES");
			writer.IncreaseIndent();
			// Variables are written in Index order rather than collection order.
			foreach (var var in m_df.Configuration.OrderBy(v => v.Index)) {
				writer.WriteLine("{0} {1}", var.Type.OutputFormat, var.Name);
				writer.IncreaseIndent();
				writer.WriteLine($"DESCRIPTION {QuoteString(var.Description)};");
				WriteHelp(writer, var);
				if (var.Condition != Condition.Empty) {
					writer.WriteLine($"CONDITION {QuoteString(var.Condition.Text)};");
				}
				// Only string and integer enum types get a nested VALUES block; other variable
				// types write none.
				switch (var.Type) {
					case StringEnumVariableType stringType:
						WriteEnumValues(writer, stringType, StringFormatter);
						break;
					case IntegerEnumVariableType intType:
						WriteEnumValues(writer, intType, IntFormatter);
						break;
				}
				if (var.Default != null) {
					writer.WriteLine($"DEFAULT {var.Default.OutputFormat};");
				}
				writer.DecreaseIndent();
				writer.WriteLine("END;");
			}
			string StringFormatter(string value) => QuoteString(value);
			// Integer enum members are written in hexadecimal with a 0x prefix.
			string IntFormatter(IntValue value) => "0x" + value.ToString(16);
			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}

		void WritePartSpecificDefaultsSection(WriteContext writer)
		{
			writer.WriteLine("DEFAULTS");
			writer.IncreaseIndent();
			foreach (var set in m_df.Configuration.PartSpecificDefaults) {
				if (set.PartNumbers.Count == 0 || !set.DefaultValues.Any()) {
					continue;
				}
				writer.WriteLine("DEFAULT_SET");
				writer.IncreaseIndent();

				writer.WriteLine("PART_NUMBERS");
				writer.IncreaseIndent();
				foreach (var value in set.PartNumbers) {
					// A part number with an empty value is written as its quoted key alone.
					if (value.Value.Length > 0)
						writer.WriteLine($"{QuoteString(value.Key)} {QuoteString(value.Value)};");
					else
						writer.WriteLine($"{QuoteString(value.Key)};");
				}
				writer.DecreaseIndent();
				writer.WriteLine("END;");

				writer.WriteLine("DEFAULT_VALUES");
				writer.IncreaseIndent();
				foreach (var value in set.DefaultValues) {
					writer.WriteLine($"{value.VariableName} {value.OutputFormat};");
				}
				writer.DecreaseIndent();
				writer.WriteLine("END;");

				writer.DecreaseIndent();
				writer.WriteLine("END;");
			}
			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}

		static void WriteEnumValues<T>(WriteContext writer, EnumVariableType<T> type, Func<T, string> formatter)
		{
			writer.WriteLine("VALUES");
			writer.IncreaseIndent();
			foreach (var member in type.Members) {
				writer.WriteLine("{0} := {1};", formatter(member.Value), QuoteString(member.Description));
			}
			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}

		static void WriteHelp(WriteContext writer, Variable variable)
		{
			// Help text is split on "\n", and only the last line gets the semicolon. For example,
			// "a\nb\nc" becomes HELP "a", then the indented lines "b" and "c";. Empty help writes
			// nothing.
			if (variable.Help.Length > 0) {
				var helpLines = variable.Help.Split(new[] { "\n" }, StringSplitOptions.None);
				var lineCount = helpLines.Length;
				if (lineCount == 1) {
					writer.WriteLine($"HELP {QuoteString(helpLines[0])};");
				}
				else {
					writer.WriteLine($"HELP {QuoteString(helpLines[0])}");
					writer.IncreaseIndent();
					for (var i = 1; i < lineCount - 1; i++) {
						writer.WriteLine($"{QuoteString(helpLines[i])}");
					}
					writer.WriteLine($"{QuoteString(helpLines[lineCount - 1])};");
					writer.DecreaseIndent();
				}
			}
		}

		static string QuotePreambleName(string name)
		{
			// Calls to QuotePreambleName in this class bind to this member ahead of the statically
			// imported WriteContext one. Names are therefore quoted only when they are device-file
			// keywords.
			return !PreambleKeywords.IsDeviceFileKeyword(name) ? name : "\"" + name + "\"";
		}
	}
}
