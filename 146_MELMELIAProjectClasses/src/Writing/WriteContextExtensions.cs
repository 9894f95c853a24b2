/*
 * Extension helpers on WriteContext for the file writers. They write a block-comment header, the
 * LIBRARY_LIST of included library files, sections separated by single blank lines, and a
 * preamble's code while recording where that code starts.
 */
namespace MELMELIA.ProjectClasses.Writing
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using MELMELIA.IO;
    using MELMELIA.Preamble;

    internal static class WriteContextExtensions
    {
        public static void WriteCommentHeader(this WriteContext writer, string header)
        {
            // An empty header writes nothing at all.
            if (header.Length == 0)
            {
                return;
            }

            string[] headerLines = Regex.Split(header.Replace("*/", ""), @"\r?\n");
            headerLines[0] = "/* " + headerLines[0];
            headerLines[headerLines.Length - 1] += " */";

            foreach (string headerLine in headerLines)
            {
                writer.WriteLine(headerLine);
            }
        }

        public static void WriteLibraryFiles(this WriteContext writer, IEnumerable<IncludedLibraryFile> libraryFiles)
        {
            writer.WriteLine("// Library files used in the project");
            writer.WriteLine("LIBRARY_LIST");
            writer.IncreaseIndent();
            // Files are sorted with PathUtils.PathComparer, so the list order does not depend on
            // the input order.
            foreach (IncludedLibraryFile file in libraryFiles.OrderBy(f => f.FileName, PathUtils.PathComparer))
            {
                writer.WriteLine("{0}", WriteContext.QuoteString(file.FileName));
                writer.IncreaseIndent();
                // The LIBRARY line is written only for files from libraries other than the default
                // Melmelia one.
                if (file.LibraryId != LibraryIds.Melmelia)
                {
                    writer.WriteLine("LIBRARY := \"{0}\";", file.LibraryId);
                }

                // ToString(2) keeps only major.minor, e.g. 1.4.2 is written as "1.4".
                writer.WriteLine("VERSION := \"{0}\";", file.Version.ToString(2));
                writer.WriteLine("CHECKSUM := \"{0}\";", file.Checksum);
                writer.DecreaseIndent();
                writer.WriteLine("END;");
            }

            writer.DecreaseIndent();
            writer.WriteLine("END;");
        }

        public static void WriteSections(this WriteContext context, IEnumerable<PreambleSectionWriter> sections)
        {
            // Blank lines go only between sections, never before the first or after the last.
            bool isFirst = true;
            foreach (PreambleSectionWriter sectionWriter in sections)
            {
                if (isFirst)
                {
                    isFirst = false;
                }
                else
                {
                    context.BlankLine();
                }

                sectionWriter(context);
            }
        }

        public static void WriteCode(
            this WriteContext writer,
            PreambleBase preamble,
            bool trimTrailingWhitespace)
        {
            writer.BlankLine();

            // Recorded after the leading blank line and just before the dump, so it is the output
            // line where this preamble's code starts.
            preamble.CodeStartLineNumber = (int)writer.LineNumber;
            writer.Dump(preamble.Code, trimTrailingWhitespace);
        }
    }
}
