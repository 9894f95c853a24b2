/*
 * Writes a PDD file: its stored header dumped verbatim, COMPAT_VERSION, an optional DESCRIPTION
 * and a CONNECTION LIST with one line per connection. Write(string) creates the directory and
 * wraps IO exceptions, while Write(TextWriter) wraps a caller's writer in a WriteContext that is
 * disposed afterwards.
 */
namespace MELMELIA.ProjectClasses.Writing
{
    using System.IO;
    using MELMELIA.IO;
    using MELMELIA.Preamble;

    public class PddFileWriter
    {
        private readonly PDDFile m_file;

        public PddFileWriter(PDDFile file)
        {
            this.m_file = file;
        }

        public void Write(string directory)
        {
            IoHelpers.WrapIoExceptions(() =>
            {
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                WriteContext.WriteProjectFile(directory, m_file.Filename.ProjectFileName, this.Write);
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
            // The stored header text comes before the compat line.
            writer.Dump(m_file.Header);
            writer.WriteLine($"COMPAT_VERSION := {(uint)(CompatVersion<PddCompatVersion>)m_file.CompatVersion};");
            // Only null leaves out the line; an empty description is still written quoted.
            if (m_file.Description != null)
            {
                writer.WriteLine("DESCRIPTION := " + WriteContext.QuoteString(m_file.Description) + ";");
            }
            writer.BlankLine();
            writer.WriteLine("CONNECTION LIST");
            writer.IncreaseIndent();
            foreach (IPddConnection cnxn in m_file.Connections)
            {
                WriteConnection(writer, cnxn);
            }
            writer.DecreaseIndent();
            writer.WriteLine("END;");
        }

        private void WriteConnection(WriteContext writer, IPddConnection cnxn)
        {
            // Writes one line per connection: the verb for its connection type, the quoted
            // from-pin, TO, and the quoted to-pin, e.g. VERB "U1.1" TO "U2.3";.
            writer.WriteLine(cnxn.ConnType.GetVerb() + " " + WriteContext.QuotePreamblePinNum(cnxn.PinFrom.Pin) + " TO " + WriteContext.QuotePreamblePinNum(cnxn.PinTo.Pin) + ";");
        }
    }
}
