/*
 * Reads and writes parametric documents as text with one record per line. A line starts with
 * "|RECORD=name" and pipe-separated parameters follow it. The reader joins physical lines until
 * the next line that begins with "|RECORD=", so a record wrapped over several lines comes back as
 * a single record. The writer emits one line per record. Subclasses supply only the text encoding,
 * which the reader and the writer share.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Melnotro.BOM;

namespace Melnotro.ActiveBOM.Document
{
    internal abstract class ParametricDocumentAsciiFormatter : ParametricDocumentFormatter
    {
        private const string RecordParamName = "RECORD";

        protected abstract Encoding GetEncoding();

        protected override ParametricDocumentReader GetReader(Stream stream)
        {
            return new ParametricDocumentAsciiReader(stream, GetEncoding());
        }

        protected override ParametricDocumentWriter GetWriter(Stream stream)
        {
            return new ParametricDocumentAsciiWriter(stream, GetEncoding());
        }

        private class ParametricDocumentAsciiReader : ParametricDocumentReader
        {
            [Using]
            private readonly TextReader reader;

            /// <summary>
            /// One line of lookahead kept between calls: the line that ended one record becomes the
            /// first line of the next.
            /// </summary>
            private string nextLine;

            public ParametricDocumentAsciiReader(Stream stream, Encoding encoding)
            {
                reader = new StreamReader(stream, encoding);
            }

            public override bool ReadRecord(out string recordName, out IParameterList parameters)
            {
                recordName = null;
                parameters = null;

                var str = ReadLineWrapped();
                if (str == null) {
                    return false;
                }

                // Values holding '|' (nested lists such as VisibleOrder or CheckLevels) are written
                // quoted, so they are read back whole.
                parameters = ParameterList.FromString(str, true, '"');

                // The RECORD entry is taken out so callers see only data parameters; a line
                // without it still counts as a record, with recordName left null.
                if (parameters.TryGet(RecordParamName, out string name)) {
                    recordName = name;
                    parameters.Remove(RecordParamName);
                }

                return true;
            }

            /// <summary>
            /// Concatenates lines with no separator, skipping blank ones, until end of stream or a
            /// new "|RECORD=" line after some text. For example, "|RECORD=A|X=1", "|Y=2",
            /// "|RECORD=B" gives "|RECORD=A|X=1|Y=2" and keeps the B line buffered. Returns null
            /// once no non-blank text remains.
            /// </summary>
            private string ReadLineWrapped()
            {
                var sb = new StringBuilder();

                do {
                    if (!string.IsNullOrWhiteSpace(nextLine)) {
                        sb.Append(nextLine);
                    }

                    nextLine = reader.ReadLine();

                } while (nextLine != null && (sb.Length <= 0 || !nextLine.StartsWith("|RECORD=")));

                return sb.Length > 0 ? sb.ToString() : null;
            }
        }

        private class ParametricDocumentAsciiWriter : ParametricDocumentWriter
        {
            [Using]
            private readonly TextWriter writer;

            public ParametricDocumentAsciiWriter(Stream stream, Encoding encoding)
            {
                writer = new StreamWriter(stream, encoding);
            }

            public override void WriteRecord(string recordName, IParameterList parameters)
            {
                var str = $"|RECORD={recordName}";
                // Values are quoted with '"', the same quote the reader passes to FromString, so
                // the two sides agree.
                var paramStr = parameters.AsString(true, true, '"', false);
                // With no parameters the line is just "|RECORD=name".
                if (!string.IsNullOrWhiteSpace(paramStr)) {
                    str = str + "|" + paramStr;
                }

                writer.WriteLine(str);
            }
        }
    }
}
