/*
 * Writes an MCD file: COMPAT_VERSION, a JTAG LIST with one named entry per core, then a CHAIN LIST
 * with one line per chain, with blank lines between the three parts. This writer does not itself
 * create the directory or wrap IO exceptions.
 */
namespace MELMELIA.ProjectClasses.Writing
{
    using MELMELIA.Preamble;

    internal class McdFileWriter
    {
        readonly McdFile m_file;

        public McdFileWriter(McdFile file)
        {
            m_file = file;
        }

        public void Write(string directoryName)
        {
            WriteContext.WriteProjectFile(directoryName, m_file.Filename.ProjectFileName, writer =>
            {
                // The compat version is converted through CompatVersion<McdCompatVersion> to a
                // uint.
                writer.WriteLine("COMPAT_VERSION := {0};", (uint)(CompatVersion<McdCompatVersion>)m_file.CompatVersion);
                writer.BlankLine();

                WriteJtagList(writer);
                writer.BlankLine();

                WriteChainList(writer);
            });
        }

        private void WriteJtagList(WriteContext writer)
        {
            writer.WriteLine("JTAG LIST");
            writer.IncreaseIndent();
            foreach (JtagCore core in m_file.Cores)
            {
                // BuildLine gathers fragments into one pending line. The core writer appends the
                // definition between the quoted name and the semicolon, and FlushLine emits the
                // whole entry.
                writer.BuildLine(WriteContext.QuoteString(core.Name) + " := ");
                JtagCoreWriter coreWriter = new JtagCoreWriter(core, false, "");
                coreWriter.Write(writer);
                writer.BuildLine(";");
                writer.FlushLine();
            }
            writer.DecreaseIndent();
            writer.WriteLine("END;");
        }

        private void WriteChainList(WriteContext writer)
        {
            writer.WriteLine("CHAIN LIST");
            writer.IncreaseIndent();
            foreach (McdChain chain in m_file.Chains)
            {
                WriteChain(writer, chain);
            }
            writer.DecreaseIndent();
            writer.WriteLine("END;");
        }

        private void WriteChain(WriteContext writer, McdChain chain)
        {
            // Each chain is a single line: the TDI, TDO, TMS and TCK pins, then TEST_RESET only
            // when Trst is non-null, then each core name quoted. Two cores give "..., TCK := x,
            // "C1", "C2";".
            writer.BuildLine("TDI := " + chain.Pins.Tdi + ", TDO := " + chain.Pins.Tdo
                + ", TMS := " + chain.Pins.Tms + ", TCK := " + chain.Pins.Tck);
            if (chain.Pins.Trst != null)
            {
                writer.BuildLine(", TEST_RESET := " + chain.Pins.Trst);
            }
            foreach (JtagCore core in chain.Cores)
            {
                writer.BuildLine(", " + WriteContext.QuoteString(core.Name));
            }
            writer.BuildLine(";");
            writer.FlushLine();
        }
    }
}
