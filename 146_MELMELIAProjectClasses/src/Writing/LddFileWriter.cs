/*
 * Turns an LDD file object into text. The text has a header with the compat version and an
 * optional description. It then has one NAMESPACE section for each truth-table namespace that
 * holds tables that are not built in, and one for each logic-device-type namespace that holds
 * types. Write(string) creates the directory and runs WriteProjectFile inside the IO-exception
 * wrapper, while Write(TextWriter) wraps the caller's writer in a WriteContext that is disposed
 * afterwards. Both reach the private Write(WriteContext), which hands a lazily built list of
 * section writers to WriteSections.
 */
namespace MELMELIA.ProjectClasses.Writing
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using MELMELIA.Preamble;
    using MELMELIA.ProjectClasses.Logic;

    public class LddFileWriter
    {
        private readonly LDDFile m_file;
        /// <summary>
        /// Starts at Initial, and only WriteHeader raises it. Nothing resets it, so a later Write
        /// on the same instance keeps a raised value.
        /// </summary>
        private LddCompatVersion CompatVersion = LddCompatVersion.Initial;

        public LddFileWriter(LDDFile file)
        {
            this.m_file = file;
        }

        public void Write(string directory)
        {
            IO.IoHelpers.WrapIoExceptions(() =>
            {
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                // Only the file-name part of the stored path is kept, so the file is written into
                // the given directory and not into the folder of the stored path.
                string fileName = Path.GetFileName(m_file.File.FileName);
                WriteContext.WriteProjectFile(directory, fileName, this.Write);
            });
        }

        public void Write(TextWriter textWriter)
        {
            using (var writer = new WriteContext(textWriter))
            {
                Write(writer);
            }
        }

        private void Write(WriteContext writer)
        {
            writer.WriteSections(GetSections());
        }

        private IEnumerable<PreambleSectionWriter> GetSections()
        {
            // The header is always the first section, so a file with no namespaces still gets a
            // COMPAT_VERSION line.
            yield return new PreambleSectionWriter(WriteHeader);

            foreach (LDDFileNamespace ns in m_file.TruthTables.Namespaces)
            {
                // Tables with BuiltInType set are left out here; pinouts refer to them by their
                // built-in name instead. The query is lazy, so Any and the later write each run
                // it.
                IEnumerable<NetClasses.NCTruthTable> tablesToWrite = m_file.TruthTables[ns].Where(tt => !tt.BuiltInType.HasValue);
                if (tablesToWrite.Any())
                {
                    // Both ns and tablesToWrite are fresh in each iteration, so every deferred
                    // section keeps its own namespace and tables.
                    yield return new PreambleSectionWriter(w => WriteTruthTableNamespace(w, ns, tablesToWrite));
                }
            }

            foreach (LDDFileNamespace ns in m_file.LogicDeviceTypes.Namespaces)
            {
                Collections.ReadOnlyStringKeyCollection<LogicDeviceType> devicesToWrite = m_file.LogicDeviceTypes[ns];
                // A namespace with no device types produces no section and no extra blank line.
                if (devicesToWrite.Count > 0)
                {
                    yield return new PreambleSectionWriter(w => WriteDeviceTypeNamespace(w, ns, devicesToWrite));
                }
            }
        }

        private void WriteHeader(WriteContext writer)
        {
            //Kinda dodgy but we need to determine the compat version here
            foreach (LDDFileNamespacePair<LogicDeviceType> lddPair in m_file.LogicDeviceTypes)
            {
                // If any single device type needs MultiDeviceLogic, the whole file is declared at
                // that version. The header is yielded first, so the version is settled before any
                // device is written.
                if (lddPair.Element.FileCompatVersion == LddCompatVersion.MultiDeviceLogic)
                {
                    CompatVersion = LddCompatVersion.MultiDeviceLogic;
                    break;
                }
            }
            writer.WriteLine($"COMPAT_VERSION := {((MELMELIA.Preamble.CompatVersion)CompatVersion).Value};");

            // Only null leaves out the line. An empty description still writes a quoted empty
            // value, whereas truth tables and devices use IsNullOrEmpty.
            if (m_file.Description != null)
            {
                writer.WriteLine("DESCRIPTION := " + WriteContext.QuoteString(m_file.Description) + ";");
            }
        }

        private void WriteTruthTableNamespace(WriteContext writer, LDDFileNamespace ns, IEnumerable<NetClasses.NCTruthTable> tablesToWrite)
        {
            writer.WriteLine($"NAMESPACE {ns}");
            writer.IncreaseIndent();
            foreach (NetClasses.NCTruthTable tt in tablesToWrite)
            {
                WriteTruthTable(writer, tt);
                // A blank line follows every table, including the last one before END.
                writer.BlankLine();
            }
            writer.DecreaseIndent();
            writer.WriteLine("END;");
        }

        private void WriteTruthTable(WriteContext writer, NetClasses.NCTruthTable tt)
        {
            writer.WriteLine("TABLE");
            writer.IncreaseIndent();

            IEnumerable<string> quotedPinNames = tt.Pins.Select(p => WriteContext.QuoteString(p));
            // The quoted key is followed by the quoted pin names in brackets, e.g. key X with pins
            // A, B and Y gives NAME := "X"("A", "B", "Y"); when QuoteString adds double quotes.
            writer.WriteLine("NAME := " + WriteContext.QuoteString(tt.Key) + "(" + quotedPinNames.StringJoin(", ") + ");");

            if (!string.IsNullOrEmpty(tt.Description))
            {
                writer.WriteLine("DESCRIPTION := " + WriteContext.QuoteString(tt.Description) + ";");
            }

            // Each row becomes one line, with the values for pins 0 to Count-1 formatted and
            // joined by a comma and tab. For two pins this gives "v0,\tv1;". A table with zero
            // rows writes only its NAME and DESCRIPTION.
            for (int i = 0; i < tt.NumRows; i++)
            {
                string line = Enumerable.Range(0, tt.Pins.Count)
                    .Select(j => Common.OutputFormatAttribute.ToString(tt.GetTTValue(i, j)))
                    .StringJoin(",\t");
                writer.WriteLine($"{line};");
            }

            writer.DecreaseIndent();
            writer.WriteLine("END;");
        }

        private void WriteDeviceTypeNamespace(WriteContext writer, LDDFileNamespace ns, IEnumerable<LogicDeviceType> devicesToWrite)
        {
            writer.WriteLine($"NAMESPACE {ns}");
            writer.IncreaseIndent();
            foreach (LogicDeviceType dt in devicesToWrite)
            {
                // The truth tables are looked up by the device type's own Namespace, and
                // WritePinOut resolves gate keys against that collection.
                WriteDeviceType(writer, dt, m_file.TruthTables[dt.Namespace]);
                writer.BlankLine();
            }
            writer.DecreaseIndent();
            writer.WriteLine("END;");
        }

        private void WriteDeviceType(WriteContext writer, LogicDeviceType device, Collections.ReadOnlyStringKeyCollection<NetClasses.NCTruthTable> truthTables)
        {
            writer.WriteLine("LOGIC");
            writer.IncreaseIndent();

            writer.WriteLine("NAME := " + WriteContext.QuoteString(device.Key) + ";");
            writer.WriteLine($"VERSION := {device.Version};");
            foreach (string alternateName in device.AlternateNames)
            {
                writer.WriteLine("PARTNAME := " + WriteContext.QuoteString(alternateName) + ";");
            }

            if (!string.IsNullOrEmpty(device.Description))
            {
                writer.WriteLine("DESCRIPTION := " + WriteContext.QuoteString(device.Description) + ";");
            }
            // A type without pinouts still gets one empty PINOUT block from a default LogicPinOut,
            // with no blank line before it. Each real pinout is preceded by a blank line.
            if (device.PinOuts.Count == 0)
            {
                LogicPinOut pinout = new LogicPinOut();
                WritePinOut(writer, pinout, truthTables);
            }
            else
            {
                foreach (LogicPinOut pinOut in device.PinOuts)
                {
                    writer.BlankLine();
                    WritePinOut(writer, pinOut, truthTables);
                }
            }

            writer.DecreaseIndent();
            writer.WriteLine("END;");
        }

        /// <summary>
        /// Static, and uses only its arguments, so it writes a PINOUT block without needing an
        /// instance.
        /// </summary>
        public static void WritePinOut(WriteContext writer, LogicPinOut pinOut, Collections.ReadOnlyStringKeyCollection<NetClasses.NCTruthTable> truthTables)
        {
            writer.WriteLine("PINOUT");
            writer.IncreaseIndent();

            // The FOOTPRINT, POWER and GROUND lines appear only when their lists are non-empty.
            // Their items are joined by "," without a space, whereas gate nodes use ", ".
            if (pinOut.FootPrints.Count > 0)
            {
                string quotedFootPrints = pinOut.FootPrints.Select(x => WriteContext.QuoteString(x.Designator)).StringJoin(",");
                writer.WriteLine($"FOOTPRINT := {quotedFootPrints};");
            }
            if (pinOut.PowerPins.Count > 0)
            {
                string powerPins = pinOut.PowerPins.Select(WriteContext.QuoteLddPinNum).StringJoin(",");
                writer.WriteLine($"POWER := {powerPins};");
            }
            if (pinOut.GroundPins.Count > 0)
            {
                string groundPins = pinOut.GroundPins.Select(WriteContext.QuoteLddPinNum).StringJoin(",");
                writer.WriteLine($"GROUND := {groundPins};");
            }
            foreach (LogicGate lg in pinOut.LogicGates)
            {
                bool builtIn;
                string typeKey;
                // When the gate's key names a built-in table, the built-in type name is written
                // unquoted. If the table is not built in, or the key is not found, the key itself
                // is written quoted.
                if (truthTables.TryGetValue(lg.TruthTableKey, out NetClasses.NCTruthTable tt))
                {
                    builtIn = tt.BuiltInType != null;
                    typeKey = builtIn ? Common.OutputFormatAttribute.ToString(tt.BuiltInType) : lg.TruthTableKey;
                }
                else
                {
                    builtIn = false;
                    typeKey = lg.TruthTableKey;
                }

                string nodes = lg.Nodes.Select(WriteContext.QuoteLddPinNum).StringJoin(", ");
                string truthTableKeyString = builtIn ? typeKey : WriteContext.QuoteString(typeKey);
                // Gates flagged as multi-device logic get a trailing DIRECT, e.g. "K"("1", "2")
                // DIRECT;.
                string direct = lg.IsMultiDeviceLogic ? " DIRECT" : "";

                writer.WriteLine(truthTableKeyString + "(" + nodes + ")" + direct + ";");
            }

            writer.DecreaseIndent();
            writer.WriteLine("END;");
        }
    }
}
