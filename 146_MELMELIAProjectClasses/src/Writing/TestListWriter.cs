/*
 * Writes the runner TEST LIST. Each group becomes a quoted block holding an optional PROFILE line,
 * the variant profile lines and then one line per test function. The line for each function is
 * chosen by its runtime type.
 */
namespace MELMELIA.ProjectClasses.Writing
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MELMELIA.Preamble;

    internal class TestListWriter : IPreambleWriter
    {
        private readonly TestList m_testList;

        public TestListWriter(TestList testList)
        {
            m_testList = testList;
        }

        public void Write(WriteContext writer)
        {
            writer.WriteLine("// Runner TEST LIST");
            writer.WriteLine("TEST LIST");

            writer.IncreaseIndent();
            foreach (RunnerTestGroup group in m_testList)
            {
                WriteTestGroup(writer, @group);
            }
            writer.DecreaseIndent();
            writer.WriteLine("END;");
        }

        public void WriteTestGroup(WriteContext writer, RunnerTestGroup group)
        {
            writer.WriteLine(WriteContext.QuoteString(group.Name));
            writer.IncreaseIndent();
            // An empty profile name leaves out the PROFILE line.
            if (group.ProfileName.Length > 0)
            {
                writer.WriteLine("PROFILE := " + WriteContext.QuoteString(group.ProfileName) + ";");
            }

            // A null or empty variant map is skipped. Otherwise variants are sorted
            // case-insensitively by name, so "a" and "B" come out in that order however they were
            // stored.
            if ((group.VariantProfiles?.Count ?? 0) > 0)
            {
                IEnumerable<KeyValuePair<string, string>> sorted = group.VariantProfiles.OrderBy(k => k.Key, StringComparer.InvariantCultureIgnoreCase);
                foreach (KeyValuePair<string, string> assign in sorted)
                {
                    writer.WriteLine($"VARIANT := {WriteContext.QuoteString(assign.Key)} PROFILE := {WriteContext.QuoteString(assign.Value)};");
                }
            }
            foreach (RunnerTestFunction fn in group)
            {
                WriteFunction(writer, fn);
            }
            writer.DecreaseIndent();
            writer.WriteLine("END;");
        }

        private void WriteFunction(WriteContext writer, RunnerTestFunction fn)
        {
            // There is no default case, so a function of any other type writes nothing.
            switch (fn)
            {
                case BuiltinTestFunction b:
                    WriteBuiltinFunction(writer, b);
                    break;

                case CircuitTestFunction c:
                    WriteCircuitFunction(writer, c);
                    break;

                case DeviceTestFunction d:
                    WriteDeviceFunction(writer, d);
                    break;
            }
        }

        private void WriteCircuitFunction(WriteContext writer, CircuitTestFunction fn)
        {
            writer.WriteLine(WriteContext.QuotePreambleName(fn.Function) + ";");
        }

        private void WriteDeviceFunction(WriteContext writer, DeviceTestFunction fn)
        {
            // FILENAME is appended only when the function needs it to resolve and actually has a
            // non-empty file name.
            string filenameQualifier = fn.RequiresFilenameToResolve && !string.IsNullOrEmpty(fn.Filename) ? " FILENAME := " + WriteContext.QuotePreambleName(fn.Filename) : "";
            // The board name is prefixed only when the device reference specifies a board, giving
            // Board.Ref.Function rather than Ref.Function.
            if (fn.Device.BoardSpecified)
            {
                writer.WriteLine(WriteContext.QuotePreambleName(fn.Device.BoardName) + "." + WriteContext.QuotePreambleName(fn.Device.Reference) + "." + WriteContext.QuotePreambleName(fn.Function) + filenameQualifier + ";");
            }
            else
            {
                writer.WriteLine(WriteContext.QuotePreambleName(fn.Device.Reference) + "." + WriteContext.QuotePreambleName(fn.Function) + filenameQualifier + ";");
            }
        }

        private void WriteBuiltinFunction(WriteContext writer, BuiltinTestFunction fn)
        {
            // Built-in function names are written as they are, without quoting.
            writer.WriteLine(fn.Function + ";");
        }
    }
}
