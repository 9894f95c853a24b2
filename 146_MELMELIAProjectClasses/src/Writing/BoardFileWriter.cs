/*
 * Serializes a Board into a sectioned text board file. Write may turn on the board's
 * ContainsFullInfo flag, then hands WriteContext a lazily built sequence of section writers.
 * GetSections always yields the header, power list, JTAG list and device list, and yields every
 * other section only when the board holds data for it; several sections also require full info.
 * Each section writes a keyword line, indents, writes its entries, outdents and closes with
 * "END;". Statements made of several pieces are assembled with BuildLine and emitted with
 * FlushLine. The variants section reuses the board-level list writers on each variant's subsets
 * through WriteSectionIfAny.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.ConnectionTest.TreeSearch;
using MELMELIA.IO;
using MELMELIA.NetClasses;
using MELMELIA.NetList;
using MELMELIA.Netlist.IO.Export.Writers.PreambleWriters;
using MELMELIA.Preamble;
using MELMELIA.ProjectClasses.Config;
using MELMELIA.ProjectClasses.Disconnect;
using MELMELIA.ProjectClasses.Extensions;
using MELMELIA.ProjectClasses.Logic;
using MELMELIA.ProjectClasses.Manual;
using MELMELIA.ProjectClasses.PcolaSoq;
using MELMELIA.ProjectClasses.Variants;
using MELMELIA.Reflection;
using static System.FormattableString;

#nullable enable

namespace MELMELIA.ProjectClasses.Writing
{
	/// <summary>
	/// Writes a Board to a board file, with the internal structure
	/// of the file hidden from other outside classes.
	/// </summary>
	internal class BoardFileWriter
	{
		/// <summary>
		/// Board being serialized; every section writer reads it, and Write can change its
		/// ContainsFullInfo flag, so writing is not free of side effects on the board.
		/// </summary>
		private readonly Board m_board;

		public BoardFileWriter(Board board)
		{
			m_board = board;
		}

		public void Write(string dirName, string fileName)
		{
			// The flag is forced on for boards at or above FullBoardFile and is never cleared
			// here; below that version it keeps its existing value. Notes, the description, BOM,
			// schematics and unprobeable devices are written only when it is set.
			if (m_board.CompatVersion >= ProjectCompatVersion.FullBoardFile)
			{
				m_board.ContainsFullInfo = true;
			}

			// GetSections is an iterator, so its conditions are evaluated during enumeration,
			// after the flag above has already been updated.
			WriteContext.WriteProjectFile(dirName, fileName, context =>
			{
				context.WriteSections(GetSections());
			});
		}

		/// <summary>
		/// The yield order is the section order in the file. Header, power list, JTAG list and
		/// device list are unconditional; every other section is skipped when its collection is
		/// empty or its condition fails, so reordering these blocks changes the file layout.
		/// </summary>
		private IEnumerable<PreambleSectionWriter> GetSections()
		{
			yield return new PreambleSectionWriter(WriteHeader);

			// BOM, schematics and unprobeable devices are written only in full-info mode, on top
			// of their own data checks.
			if (m_board.ContainsFullInfo && m_board.BomInfo.ShouldWrite)
			{
				yield return new PreambleSectionWriter(WriteBom);
			}

			if (m_board.ContainsFullInfo && m_board.Schematics.Any())
			{
				yield return new PreambleSectionWriter(WriteSchematics);
			}

			yield return new PreambleSectionWriter(WritePowerList);
			yield return new PreambleSectionWriter(WriteJtagList);

			if (m_board.ConstantPins.Count > 0)
			{
				yield return new PreambleSectionWriter(WriteConstantPins);
			}

			yield return new PreambleSectionWriter(WriteTestDeviceList);

			if (m_board.LogicDevices.Count > 0)
			{
				yield return new PreambleSectionWriter(WriteLogicList);
			}

			if (m_board.IgnoredDevices.Count > 0)
			{
				yield return new PreambleSectionWriter(WriteIgnoreList);
			}

			if (m_board.UnfittedDevices.Count > 0)
			{
				yield return new PreambleSectionWriter(WriteUnfittedList);
			}

			if (m_board.ExcludedDevices.Count > 0)
			{
				yield return new PreambleSectionWriter(WriteExcludeList);
			}

			if (m_board.Disconnects.Any())
			{
				yield return new PreambleSectionWriter(WriteDisconnects);
			}

			if (m_board.ManualDevices.Any())
			{
				yield return new PreambleSectionWriter(WriteManualDevices);
			}

			if (m_board.IntraBoardConnections.Any())
			{
				yield return new PreambleSectionWriter(WriteConnectionList);
			}

			if (m_board.FunctionalTests.Count > 0)
			{
				yield return new PreambleSectionWriter(WriteFunctionalTests);
			}

			if (m_board.UserAssignedPcolaGroups.Count > 0)
			{
				yield return new PreambleSectionWriter(WritePcolaTests);
			}

			// Only SOQs with overridden scores count here; WriteSoqTests applies the same filter,
			// so this section never opens without at least one entry.
			if (m_board.UserAssignedSoqs.Any(c => c.AreScoresOverridden))
			{
				yield return new PreambleSectionWriter(WriteSoqTests);
			}

			if (m_board.ContainsFullInfo && m_board.UnprobeableDevicesSet)
			{
				yield return new PreambleSectionWriter(WriteUnprobeableDevices);
			}

			if (!m_board.ConfigValues.IsEmpty)
			{
				yield return new PreambleSectionWriter(WriteConfigurationValues);
			}

			if (m_board.LibraryFiles.Any())
			{
				yield return new PreambleSectionWriter(WriteLibraryFiles);
			}

			// WriteVariantsInformation filters variants with this same predicate, so variants
			// identical to the board are never written.
			if (m_board.Variants.Any(v => !v.UnmodifiedFromBoard(m_board)))
			{
				yield return new PreambleSectionWriter(WriteVariantsInformation);
			}
		}

		private void WriteHeader(WriteContext boardWriter)
		{
			// The version is written as its numeric value, followed by the enum name as a trailing
			// "//" comment. A board at exactly Base writes no COMPAT_VERSION line.
			if (m_board.CompatVersion > ProjectCompatVersion.Base)
			{
				boardWriter.WriteLine("COMPAT_VERSION := {0}; // {1}", (uint)m_board.CompatVersion, m_board.CompatVersion);
			}

			// An empty description is omitted even in full-info mode.
			if (m_board.ContainsFullInfo && m_board.Description.Length > 0)
			{
				boardWriter.WriteLine("DESCRIPTION := " + WriteContext.QuoteString(m_board.Description) + ";");
			}

			// The NETLIST statement sits between the description and the tester flag inside the
			// header section.
			WriteNetList(boardWriter);

			if (m_board.Type == BoardType.Tester)
			{
				boardWriter.WriteLine("IS_TEST_EQUIPMENT := TRUE;");
			}
		}

		/// <summary>
		/// Builds one NETLIST statement from optional parts and writes nothing when no file name is
		/// set. For example, a generated Pads2007Verilog netlist with arguments A=1 and B=2 in
		/// full-info mode produces the quoted file name, then the format text if IsOriginal holds,
		/// then " (A := 1, B := 2)", then ", GENERATED := TRUE", then ";".
		/// </summary>
		private void WriteNetList(WriteContext writer)
		{
			var netList = m_board.NetList;
			if (netList.Filename == null)
				return;

			writer.BuildLine("NETLIST := " + WriteContext.QuoteString(netList.Filename));

			// AutoDetect writes no format part at all, which also suppresses the argument list.
			if (netList.Format != NetListFormat.AutoDetect)
			{
				if (netList.Format.IsOriginal())
				{
					writer.BuildLine(", " + OutputFormatAttribute.ToString(netList.Format));
				}

				if (netList.Format == MELMELIA.NetList.NetListFormat.Pads2007Verilog)
				{
					// Arguments are written only for Pads2007Verilog; a null or empty argument
					// collection adds nothing.
					if (netList.Arguments?.Count > 0)
					{
						string argString = netList.Arguments.Select(a => $"{a.Key} := {a.Value}").StringJoin(", ");
						writer.BuildLine($" ({argString})");
					}
				}
			}

			if (netList.IsGenerated && m_board.ContainsFullInfo)
			{
				writer.BuildLine(", GENERATED := TRUE");
			}

			// BuildLine only accumulates text; FlushLine is what emits the accumulated pieces as a
			// single line.
			writer.BuildLine(";");
			writer.FlushLine();
		}

		private void WriteBom(WriteContext writer)
		{
			// The unfitted suggestion method is written for the board BOM only when the recorded
			// compat version is at least Variants. Variant BOMs always pass true.
			WriteBom(writer, m_board.BomInfo, m_board.RecordedCompatVersion >= ProjectCompatVersion.Variants);
		}

		/// <summary>
		/// Shared by the board BOM and each variant's BOM. Sources are sorted by type so the output
		/// does not depend on insertion order; the UNFITTED block follows the sources only when a
		/// method other than None is set.
		/// </summary>
		private static void WriteBom(WriteContext writer, BomParameters bomParameters, bool writeUnfittedSuggestionMethod)
		{
			writer.WriteLine("BOM");
			writer.IncreaseIndent();

			foreach (BomSource source in bomParameters.Sources.OrderBy(s => s.Type))
			{
				WriteBomSource(writer, source, bomParameters);
			}

			if (writeUnfittedSuggestionMethod && bomParameters.UnfittedSuggestionMethod != SuggestUnfittedMethod.None)
			{
				WriteUnfittedSection(writer, bomParameters);
			}

			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}

		/// <summary>
		/// Each source block holds the file name, VALUE_FROM_DESCRIPTION only when it is false, the
		/// properties specific to the source type, and then a FIELDS block with that source's
		/// parameters.
		/// </summary>
		private static void WriteBomSource(WriteContext writer, BomSource source, BomParameters bomParameters)
		{
			writer.WriteLine("SOURCE " + source.Type.GetPreambleText());
			writer.IncreaseIndent();
			writer.WriteLine("FILENAME := " + WriteContext.QuoteString(source.File) + ";");

			if (!source.ExtractFromDescription)
			{
				writer.WriteLine("VALUE_FROM_DESCRIPTION := FALSE;");
			}

			if (source.Type == BomSourceType.BomFile)
			{
				WriteBomFileProperties(writer, bomParameters);
			}
			else if (source.Type == BomSourceType.Netlist)
			{
				WriteBomNetlistProperties(writer, bomParameters);
			}

			WriteBomFields(writer, bomParameters.GetParameters(source));
			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}

		/// <summary>
		/// BOMFILE_TYPE is always written. Scalar properties are written only when they differ from
		/// their DefaultValue attribute, and the char and int lists are skipped when empty.
		/// </summary>
		private static void WriteBomFileProperties(WriteContext writer, BomParameters bomInfo)
		{
			writer.WriteLine("BOMFILE_TYPE := " + WriteContext.QuoteString($"{bomInfo.BomType}") + ";");
			WriteBomProperty(writer, nameof(BomParameters.StartLine), "START_LINE", bomInfo.StartLine);
			WriteBomProperty(writer, nameof(BomParameters.ExcelSheetCount), "EXCEL_SHEET_COUNT", bomInfo.ExcelSheetCount);
			WriteBomProperty(writer, nameof(BomParameters.ExcelSheetNumber), "EXCEL_SHEET_NUMBER", bomInfo.ExcelSheetNumber);
			WriteCharListProperty(writer, "COLUMN_DELIMITERS", bomInfo.ColumnDelimiters);
			// The explicit text turns the boolean into TRUE or FALSE; bool.ToString alone would
			// give "True" or "False".
			WriteBomProperty(writer, nameof(BomParameters.MergeConsecutiveDelimiters), "MERGE_DELIMITERS", bomInfo.MergeConsecutiveDelimiters,
				bomInfo.MergeConsecutiveDelimiters.ToString().ToUpperInvariant());
			WriteIntListProperty(writer, "FIXED_COLUMN_WIDTHS", bomInfo.FixedColumnWidths);
			WriteCharListProperty(writer, "DEVICEREF_DELIMITERS", bomInfo.DeviceRefDelimiters);
		}

		private static void WriteBomNetlistProperties(WriteContext writer, BomParameters bomInfo)
		{
			WriteBomProperty(writer, nameof(BomParameters.AutoNetlistBomImport), "AUTO_IMPORT", bomInfo.AutoNetlistBomImport,
				bomInfo.AutoNetlistBomImport.ToString().ToUpperInvariant());
		}

		/// <summary>
		/// When writeValue is given it replaces currentValue.ToString() in the output; currentValue
		/// is still what decides whether the line is written.
		/// </summary>
		private static void WriteBomProperty(WriteContext writer, string propName, string outputName, object currentValue, string? writeValue = null)
		{
			if (ShouldWriteBomProperty(propName, currentValue))
			{
				writer.WriteLine(outputName + " := " + (writeValue ?? currentValue.ToString()) + ";");
			}
		}

		/// <summary>
		/// Finds the BomParameters property by name through reflection and compares the value with
		/// its DefaultValue attribute. If the name matches no property, the value is always
		/// written. If there is no attribute, defaultValue is null, Equals returns false, and the
		/// value is written. For example, a boxed int 3 against a default of boxed int 3 is equal,
		/// so the line is skipped.
		/// </summary>
		private static bool ShouldWriteBomProperty(string propName, object currentValue)
		{
			var property = typeof(BomParameters).GetProperty(propName);

			if (property == null)
				return true;

			var defaultValue = property.GetAttribute<DefaultValueAttribute>(true)?.Value;

			return !currentValue.Equals(defaultValue);
		}

		private static void WriteUnfittedSection(WriteContext writer, BomParameters bomInfo)
		{
			writer.WriteLine("UNFITTED");
			writer.IncreaseIndent();
			writer.WriteLine("METHOD := " + "\"" + bomInfo.UnfittedSuggestionMethod.ToPreambleString() + "\";");
			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}

		private static void WriteCharListProperty(WriteContext writer, string outputName, char[] list)
		{
			// Newline, carriage return and tab become quoted escape sequences. Characters from
			// space up to 127 are single-quoted, so a comma becomes ','. Any other character is
			// written unquoted as the character itself.
			string FormatChar(char ch)
			{
				switch (ch)
				{
					case '\n': return "'\\n'";
					case '\r': return "'\\r'";
					case '\t': return "'\\t'";
					default:
						return (ch >= ' ' && ch < 128)
							? $"'{ch}'"
							: $"{ch}";
				}
			}

			// An empty delimiter array writes no line, so the key is absent from the file.
			if (list.Length == 0)
				return;

			writer.WriteLine(outputName + " := " + list.Select(FormatChar).StringJoin(", ") + ";");
		}

		private static void WriteIntListProperty(WriteContext writer, string outputName, List<int> list)
		{
			if (list.Count <= 0)
				return;

			writer.WriteLine(outputName + " := " + list.StringJoin(", ") + ";");
		}

		private static void WriteBomFields(WriteContext writer, IEnumerable<BomFieldParameter> parameters)
		{
			writer.WriteLine("FIELDS");
			writer.IncreaseIndent();

			// Fields are sorted case-insensitively in the invariant culture to keep the output
			// order stable.
			var orderedParameters = parameters.OrderBy(p => p.Field.Name, StringComparer.InvariantCultureIgnoreCase);

			foreach (BomFieldParameter param in orderedParameters)
			{
				writer.WriteLine(WriteContext.QuoteString(param.Field.Name) + " := " + WriteContext.QuoteString(param.Value) + ";");
			}

			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}

		private void WriteSchematics(WriteContext writer)
		{
			WriteSchematics(writer, m_board.Schematics);
		}

		/// <summary>
		/// Also used for variant schematics. Files are ordered with PathUtils.PathComparer on their
		/// path string, and each file's pages by page number, each page in its own PAGE block
		/// holding its rotation.
		/// </summary>
		private static void WriteSchematics(WriteContext writer, IEnumerable<SchematicFile> schematics)
		{
			writer.WriteLine("SCHEMATIC");
			writer.IncreaseIndent();

			foreach (SchematicFile sch in schematics.OrderBy(x => (string)x.File, PathUtils.PathComparer))
			{
				WriteSchematicEntry(writer, sch);
			}

			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}

		private static void WriteSchematicEntry(WriteContext writer, SchematicFile sch)
		{
			writer.WriteLine(WriteContext.QuoteString(sch.File));
			writer.IncreaseIndent();

			foreach (SchematicPage page in sch.Pages.OrderBy(p => p.PageNumber))
			{
				writer.WriteLine($"PAGE {page.PageNumber}");
				writer.IncreaseIndent();
				writer.WriteLine("ROTATION := " + page.Rotated.GetPreambleText() + ";");
				writer.DecreaseIndent();
				writer.WriteLine("END;");
			}

			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}

		private void WritePowerList(WriteContext writer)
		{
			// Writes one list per net type, with names sorted case-insensitively and quoted. No
			// line is written when the board has no nets of that type, but the POWER LIST block
			// itself is always written, even if all three lists are empty.
			void WriteListOfNets(PowerNetType type, string listName)
			{
				string writeNetsOfType = m_board.PowerNets
					.Where(n => n.Type == type).OrderBy(n => n.Name, StringComparer.InvariantCultureIgnoreCase)
					.Select(n => WriteContext.QuoteString(n.Name))
					.StringJoin(", ");
				if (writeNetsOfType.Length > 0)
				{
					writer.WriteLine(listName + " := " + writeNetsOfType + ";");
				}
			}

			writer.WriteLine("POWER LIST");
			writer.IncreaseIndent();

			WriteListOfNets(PowerNetType.Ground, "GROUND");
			WriteListOfNets(PowerNetType.Power, "POWER");
			WriteListOfNets(PowerNetType.TerminationRef, "TERMREF");

			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}

		private void WriteJtagList(WriteContext writer)
		{
			WriteJtagList(writer, m_board.JtagDevices);
		}

		/// <summary>
		/// Instance method because the core writer needs board state. WriteVariationsList also
		/// passes variant device subsets to it through WriteSectionIfAny.
		/// </summary>
		private void WriteJtagList(WriteContext writer, IEnumerable<JtagDeviceBase> jtagDevices)
		{
			writer.WriteLine("JTAG LIST");
			writer.IncreaseIndent();

			// References are ordered with NumStringComparer. The switch has no default branch, so
			// a device that is neither a JtagDevice nor a MulticoreDevice produces no output.
			foreach (JtagDeviceBase j in jtagDevices.OrderBy(d => d.Reference, NumStringComparer.Instance))
			{
				switch (j)
				{
					case JtagDevice jtag:
						WriteJtagDevice(writer, jtag);
						break;
					case MulticoreDevice multi:
						WriteMulticoreDevice(writer, multi);
						break;
				}
			}

			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}

		private void WriteJtagDevice(WriteContext writer, JtagDevice device)
		{
			writer.BuildLine(WriteContext.QuotePreambleName(device.Reference) + " := ");

			// JtagCoreWriter fills in the body between "reference := " and the closing ";". The
			// note is passed only in full-info mode; otherwise it gets an empty string.
			var writerForDevice = new JtagCoreWriter(device.Bsdl, device.NoWarn, m_board.ContainsFullInfo ? device.Note : string.Empty);
			writerForDevice.Write(writer);

			writer.BuildLine(";");
			writer.FlushLine();
		}

		private void WriteMulticoreDevice(WriteContext writer, MulticoreDevice device)
		{
			// The MCD form writes only the file name taken from device.File.Filename.FileName,
			// followed by optional NOWARN and NOTE parts.
			writer.BuildLine(WriteContext.QuotePreambleName(device.Reference) + 
				" := MCD " + WriteContext.QuoteString(device.File.Filename.FileName)
			);

			if (device.NoWarn)
			{
				writer.BuildLine(", NOWARN");
			}

			if (m_board.ContainsFullInfo && device.Note.Length > 0)
			{
				writer.BuildLine(", NOTE := " + WriteContext.QuoteString(device.Note));
			}

			writer.BuildLine(";");
			writer.FlushLine();
		}

		private void WriteConstantPins(WriteContext writer)
		{
			WriteConstantPins(writer, m_board.ConstantPins);
		}

		/// <summary>
		/// Pins are ordered with PinRefComparer, and each one goes through WriteConstantPin. This
		/// method is also reused for constant-pin variations.
		/// </summary>
		private void WriteConstantPins(WriteContext writer, IEnumerable<ConstantPin> constantPins)
		{
			writer.WriteLine("CONSTANT PINS");
			writer.IncreaseIndent();

			var orderedConstantPins = constantPins.OrderBy(p => p.PinReference, PinRefComparer.Instance);

			foreach (ConstantPin pin in orderedConstantPins)
			{
				WriteConstantPin(writer, pin);
			}

			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}

		private void WriteConstantPin(WriteContext writer, ConstantPin pin)
		{
			// Produces "pin := STATE", then " DISABLE" with no comma when the pin is disabled,
			// then an optional ", NOTE := ..." part.
			writer.BuildLine(pin.PinReference.OutputFormat(m_board) + " := " + OutputFormatAttribute.ToString(pin.State));

			if (!pin.Enabled)
			{
				writer.BuildLine(" DISABLE");
			}

			if (m_board.ContainsFullInfo && pin.Note.Length > 0)
			{
				writer.BuildLine(", NOTE := " + WriteContext.QuoteString(pin.Note));
			}

			writer.BuildLine(";");
			writer.FlushLine();
		}

		private void WriteTestDeviceList(WriteContext writer)
		{
			WriteTestDeviceList(writer, m_board.TestDevices);
		}

		private void WriteTestDeviceList(WriteContext writer, IEnumerable<TestDevice> testDevices)
		{
			writer.WriteLine("DEVICE LIST");
			writer.IncreaseIndent();

			// Devices that share a file, drivers, NoWarn setting and (in full-info mode) a note
			// are collapsed into one statement listing all their references. The shared attributes
			// are then read from the first device of the group.
			foreach (var devGroup in GroupTestDevices(testDevices))
			{
				var device = devGroup[0];

				string refs = devGroup.Select(d => WriteContext.QuotePreambleName(d.Reference)).StringJoin(", ");
				writer.BuildLine(refs + " := " + WriteContext.QuoteString(device.Filename));

				if (device.SuppressWarnings)
				{
					writer.BuildLine(", NOWARN");
				}

				if (m_board.ContainsFullInfo)
				{
					// Note may be null here, so it is checked through the null-conditional length.
					if ((device.Note?.Length ?? 0) > 0)
					{
						writer.BuildLine(", NOTE := " + WriteContext.QuoteString(device.Note));
					}
				}

				if (device.DefaultDrivers.Any())
				{
					string driverString = device.DefaultDrivers.Select(d => d.OutputFormat(m_board)).StringJoin(", ");
					writer.BuildLine(" USE " + driverString);
				}

				writer.BuildLine(";");
				writer.FlushLine();
			}

			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}

		/// <summary>
		/// The group key is the lower-cased file name, the drivers joined with "|", NoWarn, and the
		/// note only in full-info mode (null otherwise, so notes cannot split groups). Groups are
		/// ordered by the lower-cased file name using PathComparer, and references inside a group
		/// with NumStringComparer. For example, R10 and R2 on the same file with no drivers form
		/// one group listed as R2, R10. Every group has at least one member, which the [0] index in
		/// the caller relies on.
		/// </summary>
		private IEnumerable<List<TestDevice>> GroupTestDevices(IEnumerable<TestDevice> testDevices)
		{
			return testDevices
				.GroupBy(device =>
				{
					string driverStr = device.DefaultDrivers.StringJoin("|");
					string? note = m_board.ContainsFullInfo ? device.Note : null;
					return (device.Filename.FileName.ToLowerInvariant(), driverStr, device.NoWarn, note);
				}, device => device)
				.OrderBy(g => g.Key.Item1, PathUtils.PathComparer)
				.Select(g => g.OrderBy(d => d.Reference, NumStringComparer.Instance).ToList());
		}

		private void WriteLogicList(WriteContext writer)
		{
			WriteLogicList(writer, m_board.LogicDevices);
		}

		private void WriteLogicList(WriteContext writer, IEnumerable<LogicDevice> logicDevices)
		{
			writer.WriteLine("LOGIC LIST");
			writer.IncreaseIndent();

			// Logic devices are written in collection order with no sorting, and each device
			// serializes itself, receiving the full-info flag.
			foreach (LogicDevice logic in logicDevices)
			{
				logic.Write(writer, m_board.ContainsFullInfo);
			}

			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}

		private void WriteIgnoreList(WriteContext context)
		{
			WriteIgnoreList(context, m_board.IgnoredDevices);
		}

		private void WriteIgnoreList(WriteContext writer, IEnumerable<IgnoredDevice> ignoredDevices)
		{
			writer.WriteLine("IGNORE LIST");
			writer.IncreaseIndent();

			WriteSimpleDeviceList(writer, ignoredDevices);

			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}

		private void WriteUnfittedList(WriteContext context)
		{
			WriteUnfittedList(context, m_board.UnfittedDevices);
		}

		private void WriteUnfittedList(WriteContext writer, IEnumerable<UnfittedDevice> unfittedDevices)
		{
			writer.WriteLine("UNFITTED LIST");
			writer.IncreaseIndent();

			WriteSimpleDeviceList(writer, unfittedDevices);

			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}

		private void WriteExcludeList(WriteContext writer)
		{
			WriteExcludeList(writer, m_board.ExcludedDevices);
		}

		private void WriteExcludeList(WriteContext writer, IEnumerable<ExcludedDevice> devices)
		{
			writer.WriteLine("EXCLUDE LIST");
			writer.IncreaseIndent();

			WriteSimpleDeviceList(writer, devices);

			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}

		/// <summary>
		/// Shared by the ignore, unfitted and exclude lists. In full-info mode, devices are grouped
		/// by note, references are sorted within each group, and groups are ordered by their first
		/// reference. For example, R1 and R3 with an empty note and R2 with note "x" give one line
		/// for R1 and R3, then one line for R2 with NOTE. Without full info, all references go on a
		/// single line.
		/// </summary>
		private void WriteSimpleDeviceList(WriteContext writer, IEnumerable<Device> devices)
		{
			if (m_board.ContainsFullInfo)
			{
				var sortedGroups = devices
					.GroupBy(d => d.Note)
					.Select(g => (g.Select(d => d.Reference).OrderBy(i => i, NumStringComparer.Instance).ToList(), g.Key))
					.OrderBy(x => x.Item1[0], NumStringComparer.Instance);

				foreach ((List<string> devList, string? note) in sortedGroups)
				{
					string deviceString = devList.Select(WriteContext.QuotePreambleName).StringJoin(", ");
					
					if (note.Length > 0)
					{
						deviceString += " NOTE := " + WriteContext.QuoteString(note) + ";";
					}
					else
					{
						deviceString += ";";
					}

					writer.WriteLine(deviceString);
				}
			}
			else
			{
				string deviceString = devices.OrderBy(d => d.Reference, NumStringComparer.Instance)
					.Select(d => WriteContext.QuotePreambleName(d.Reference)).StringJoin(", ");
				writer.WriteLine("{0};", deviceString);
			}
		}

		private void WriteDisconnects(WriteContext writer)
		{
			WriteDisconnects(writer, m_board.Disconnects);
		}

		private void WriteDisconnects(WriteContext writer,
			IEnumerable<DisconnectPin> disconnectPins)
		{
			writer.WriteLine("DISCONNECT LIST");
			writer.IncreaseIndent();

			// Pins are sorted by device reference first, then by pin using PinComparer, so all
			// pins of one device are adjacent.
			var orderedDisconnectPins = disconnectPins
				.OrderBy(d => d.Pin.Device.Reference, NumStringComparer.Instance)
				.ThenBy(d => d.Pin.Pin, PinComparer.Instance);

			foreach (DisconnectPin pin in orderedDisconnectPins)
			{
				WriteDisconnect(writer, pin);
			}

			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}

		private void WriteDisconnect(WriteContext writer, DisconnectPin pin)
		{
			// The note follows the pin as a bare quoted string without a NOTE keyword. Unlike most
			// sections, it is not gated by ContainsFullInfo. ", DISABLE" comes last.
			writer.BuildLine("DISCONNECT " + pin.Pin.OutputFormat(m_board));

			if (pin.Note.Length > 0)
			{
				writer.BuildLine(" " + WriteContext.QuoteString(pin.Note));
			}

			if (!pin.Enabled)
			{
				writer.BuildLine(", DISABLE");
			}

			writer.BuildLine(";");
			writer.FlushLine();
		}

		private void WriteManualDevices(WriteContext writer)
		{
			writer.WriteLine("CREATE DEVICE LIST");
			writer.IncreaseIndent();

			var orderedManualDevices = m_board.ManualDevices.OrderBy(d => d.Reference, NumStringComparer.Instance);

			foreach (ManualDevice dev in orderedManualDevices)
			{
				// Invariant formatting keeps the pin count independent of the current culture.
				writer.BuildLine(Invariant($"CREATE {WriteContext.QuotePreambleName(dev.Reference)} {dev.PinCount}"));

				if (m_board.ContainsFullInfo && dev.Note.Length > 0)
				{
					writer.BuildLine(", NOTE := " + WriteContext.QuoteString(dev.Note));
				}

				writer.BuildLine(";");
				writer.FlushLine();
			}

			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}

		private void WriteConnectionList(WriteContext writer)
		{
			// ConnectionListWriter writes the whole connection section for the board, including
			// its own framing.
			var connWriter = new ConnectionListWriter(m_board);
			connWriter.Write(writer);
		}

		private void WriteFunctionalTests(WriteContext writer)
		{
			writer.WriteLine("FUNCTIONAL TEST");
			writer.IncreaseIndent();

			// A blank line separates consecutive tests; none is written before the first test.
			bool first = true;

			var orderedTests = m_board.FunctionalTests.OrderBy(t => t.Name, StringComparer.InvariantCultureIgnoreCase);

			foreach (FunctionalTest test in orderedTests)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					writer.BlankLine();
				}

				WriteFunctionalTest(writer, test);
			}

			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}

		private void WriteFunctionalTest(WriteContext writer, FunctionalTest test)
		{
			writer.WriteLine("{0}", WriteContext.QuoteString(test.Name));
			writer.IncreaseIndent();

			// All members of a test go on one line, separated by commas.
			string output = test.Members.Select(m => m.OutputFormat(m_board)).StringJoin(", ");

			writer.WriteLine(Invariant($"{output};"));

			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}

		private void WritePcolaTests(WriteContext writer)
		{
			writer.WriteLine("PCOLA");
			writer.IncreaseIndent();

			foreach (PcolaGroup group in m_board.UserAssignedPcolaGroups.OrderBy(g => g.Name, StringComparer.InvariantCultureIgnoreCase))
			{
				WritePcolaGroupDetails(writer, group);
			}

			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}

		private void WritePcolaGroupDetails(WriteContext writer, PcolaGroup group)
		{
			writer.WriteLine("GROUP " + WriteContext.QuoteString(group.Name));
			writer.IncreaseIndent();

			// Device and connection weights are always written, as their BoardFileString text.
			writer.WriteLine(group.DeviceWeights.BoardFileString + ";");
			writer.WriteLine(group.ConnectionWeights.BoardFileString + ";");

			WritePcolaGroupDefaultScores(writer, group);

			WritePcolaGroupDevices(writer, group);

			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}

		private void WritePcolaGroupDefaultScores(WriteContext writer, PcolaGroup group)
		{
			// The DEFAULT line is omitted when the default scores equal PcolaScoreSet.Empty.
			if (group.DefaultDeviceScores != PcolaScoreSet.Empty)
			{
				writer.WriteLine("DEFAULT := " + group.DefaultDeviceScores.BoardFileString + ";");
			}
		}

		private void WritePcolaGroupDevices(WriteContext writer, PcolaGroup group)
		{
			// Devices are grouped by their override flag together with their scores. Groups
			// without overrides sort first (false before true), then by their first reference.
			// Only overridden groups get " := scores" after the reference list.
			var sortedGroups = group.Devices.GroupBy(d => (d.AreScoresOverridden, d.Scores))
				.Select(g => g.OrderBy(d => d.Device.Reference, NumStringComparer.Instance).ToList())
				.OrderBy(g => g[0].AreScoresOverridden)
				.ThenBy(g => g[0].Device.Reference, NumStringComparer.Instance);

			foreach (List<Pcola> devices in sortedGroups)
			{
				string refs = devices.Select(p => p.Device.OutputFormat(m_board)).StringJoin(", ");

				writer.BuildLine(refs);

				if (devices[0].AreScoresOverridden)
				{
					writer.BuildLine(" := " + devices[0].Scores.BoardFileString);
				}

				writer.BuildLine(";");
				writer.FlushLine();
			}
		}

		private void WriteSoqTests(WriteContext writer)
		{
			writer.WriteLine("SOQ");
			writer.IncreaseIndent();

			// Only SOQs with overridden scores are written. Connections sharing identical scores
			// share one line, sorted with PinRefComparer both inside each line and across lines.
			var sortedGroups = m_board.UserAssignedSoqs
				.Where(c => c.AreScoresOverridden)
				.GroupBy(t => t.Scores)
				.Select(g => g.OrderBy(x => x.Connection, PinRefComparer.Instance).ToList())
				.OrderBy(g => g[0].Connection, PinRefComparer.Instance);

			foreach (List<Soq> tests in sortedGroups)
			{
				string refs = tests.Select(s => s.Connection.OutputFormat(m_board)).StringJoin(", ");

				writer.BuildLine(refs);
				writer.BuildLine(" := " + tests[0].Scores.BoardFileString + ";");
				writer.FlushLine();
			}

			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}

		private void WriteUnprobeableDevices(WriteContext writer)
		{
			writer.WriteLine("UNPROBEABLE LIST");
			writer.IncreaseIndent();

			// The section is gated on UnprobeableDevicesSet rather than on the count, so an
			// explicitly empty set is still recorded as an empty block.
			if (m_board.UnprobeableDevices.Count > 0)
			{
				string devList = m_board.UnprobeableDevices
					.OrderBy(d => d, NumStringComparer.Instance)
					.Select(WriteContext.QuotePreambleName)
					.StringJoin(", ");
				writer.WriteLine(devList + ";");
			}

			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}

		private void WriteConfigurationValues(WriteContext writer)
		{
			WriteConfigurationValues(writer, m_board.ConfigValues);
		}

		/// <summary>
		/// Writes a VALUES block nested inside FILE_CONFIG, which is why two "END;" lines close it.
		/// Values are written in collection order as reference.variable := value. Configuration
		/// variations reuse this method.
		/// </summary>
		private void WriteConfigurationValues(WriteContext writer, IEnumerable<ConfigValue> configValues)
		{
			writer.WriteLine("FILE_CONFIG");
			writer.IncreaseIndent();

			writer.WriteLine("VALUES");
			writer.IncreaseIndent();

			foreach (ConfigValue c in configValues)
			{
				writer.WriteLine("{0}.{1} := {2};",
					WriteContext.QuotePreambleName(c.Reference),
					WriteContext.QuotePreambleName(c.VariableName),
					c.OutputFormat);
			}

			writer.DecreaseIndent();
			writer.WriteLine("END;");

			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}

		private void WriteLibraryFiles(WriteContext writer)
		{
			writer.WriteLibraryFiles(m_board.LibraryFiles);
		}

		private void WriteVariantsInformation(WriteContext writer)
		{
			writer.WriteLine("VARIANTS LIST");
			writer.IncreaseIndent();
			var sortedVariants = m_board.Variants
				.Where(v => !v.UnmodifiedFromBoard(m_board))
				.OrderBy(n => n.VariantName, StringComparer.InvariantCultureIgnoreCase);
			
			foreach (BoardVariantData variant in sortedVariants)
			{
				// The VARIANT NAME line has no semicolon; it opens a block holding optional
				// schematics, an optional BOM and a VARIATIONS block.
				writer.WriteLine("VARIANT NAME := {0}", WriteContext.QuotePreambleName(variant.VariantName));
				writer.IncreaseIndent();
				
				if (variant.HasSchematicData)
				{
					WriteSchematics(writer, variant.SchematicFiles);
				}

				if (variant.HasBomData)
				{
					// Variant BOMs always include the unfitted suggestion method, unlike the board
					// BOM, which is gated on the recorded compat version.
					WriteBom(writer, variant.BomParameters, writeUnfittedSuggestionMethod: true);
				}

				WriteVariationsList(writer, variant);

				writer.DecreaseIndent();
				writer.WriteLine("END;");
			}

			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}

		/// <summary>
		/// The VARIATIONS block is always written, even if empty. Each sub-list appears only when
		/// the variant has entries of that kind, and it reuses the board-level writer on the
		/// variation's devices, pins or configuration values.
		/// </summary>
		private void WriteVariationsList(WriteContext writer, BoardVariantData variant)
		{
			writer.WriteLine("VARIATIONS");
			writer.IncreaseIndent();

			WriteSectionIfAny(writer, variant.Variations.JtagDeviceVariations.Select(v => v.Device), WriteJtagList);
			WriteSectionIfAny(writer, variant.Variations.TestDeviceVariations.Select(v => v.Device), WriteTestDeviceList);
			WriteSectionIfAny(writer, variant.Variations.LogicDeviceVariations.Select(v => v.Device), WriteLogicList);
			WriteSectionIfAny(writer, variant.Variations.IgnoreDeviceVariations.Select(v => v.Device), WriteIgnoreList);
			WriteSectionIfAny(writer, variant.Variations.UnfittedDeviceVariations.Select(v => v.Device), WriteUnfittedList);
			WriteSectionIfAny(writer, variant.Variations.ExcludedDeviceVariations.Select(v => v.Device), WriteExcludeList);
			WriteSectionIfAny(writer, variant.Variations.FunctionallyTestedRemovedVariations.Select(v => v.Device), WriteFunctionallyTestedRemovedList);

			if (variant.Variations.ConnectionVariations.Any())
			{
				// Connection variations go through ConnectionListWriter with the explicit
				// connection list and a true flag, instead of the whole-board form used in
				// WriteConnectionList.
				var connWriter = new ConnectionListWriter(variant.Variations.ConnectionVariations.Select(v => v.Connection), m_board, true);
				connWriter.Write(writer);
			}

			WriteSectionIfAny(writer, variant.Variations.DisconnectPinVariations.Select(v => v.Pin), WriteDisconnects);
			WriteSectionIfAny(writer, variant.Variations.ConstantPinVariations.Select(v => v.Pin), WriteConstantPins);
			WriteSectionIfAny(writer, variant.Variations.ConfigurationVariations.Select(v => v.Config), WriteConfigurationValues);

			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}

		/// <summary>
		/// Writes nothing when there are no items or the action is null. The items are enumerated
		/// once by Any and again by the action, so the deferred Select queries passed in run twice.
		/// </summary>
		private static void WriteSectionIfAny<T>(WriteContext writer, IEnumerable<T> items, Action<WriteContext, IEnumerable<T>>? writeAction)
		{
			if (items.Any() && writeAction != null)
			{
				writeAction(writer, items);
			}
		}

		/// <summary>
		/// Used only for variant variations. All references are sorted with NumStringComparer and
		/// written on one line inside the block.
		/// </summary>
		private void WriteFunctionallyTestedRemovedList(
			WriteContext writer, IEnumerable<MELMELIA.Common.DeviceDescriptor> devices)
		{
			writer.WriteLine("FUNCTIONALLY_TESTED_REMOVED LIST");
			writer.IncreaseIndent();

			string deviceString = devices.OrderBy(d => d.Reference, NumStringComparer.Instance)
				.Select(d => WriteContext.QuotePreambleName(d.Reference)).StringJoin(", ");
			writer.WriteLine(deviceString);

			writer.DecreaseIndent();
			writer.WriteLine("END;");
		}
	}
}
