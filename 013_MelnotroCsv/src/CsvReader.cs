/*
 * Reads a delimited file row by row, taking the first kept row as the header and turning its names
 * into fields. Open configures CsvHelper with the delimiter and quote settings current at that
 * moment. Blank lines and lines starting with the comment character are skipped as records and
 * collected as text that GetHeader returns. Next advances one row and sets the end flag, and field
 * values come from the row CsvHelper currently holds.
 */
namespace Melnotro.Csv
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Text;

    using CsvHelper;
    using CsvHelper.Configuration;

    using Rt_CsvFile.Interfaces;

    public class CsvReader : CsvFileBase, ICsvReader
    {
        private TextReader textReader;
        private CsvHelper.CsvReader csvReader;
        private readonly StringBuilder comments = new StringBuilder();
        private bool eof = true;

        public CsvReader(string fileName)
            : base(fileName)
        {
        }

        public override string this[CsvField field]
        {
            // Returns null while the file is closed or no row is loaded; writing is refused
            // because the reader never changes the file.
            get => this.csvReader?.Context?.Record?[field.Index];

            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// CsvHelper calls this for every raw row, including those above the header, so comments
        /// before the header also end up in the collected text.
        /// </summary>
        private bool ShouldSkipRecord(string[] record)
        {
            if (record == null || record.Length == 0)
            {
                return true;
            }

            // Empty lines are just copies to the comment field. 
            if (record.Length == 1 && string.IsNullOrEmpty(record[0]))
            {
                // record[0] is empty here, so this adds only a line break, keeping blank lines in
                // the collected text.
                this.comments.AppendLine(record[0]);
                return true;
            }
            
            // Comments
            var firstField = record[0];
            if (!string.IsNullOrEmpty(firstField) && firstField[0] == this.CommentChar)
            {
                this.comments.AppendLine(string.Join(this.Delimiter, record));
                return true;
            }

            return false;
        }

        public override void Open()
        {
            if (this.textReader != null)
            {
                throw new Exception("The file is already open.");
            }

            if (string.IsNullOrWhiteSpace(this.FileName))
            {
                throw new Exception("The file name is not specified.");
            }

            if (!File.Exists(this.FileName))
            {
                throw new Exception($"File not found: {this.FileName}.");
            }

            this.textReader = File.OpenText(this.FileName);
            var config = new Configuration
                             {
                                 HasHeaderRecord = true,
                                 Delimiter = this.Delimiter,
                                 Quote = this.QuoteChar,
                                 ShouldSkipRecord = this.ShouldSkipRecord,
                                 IgnoreBlankLines = false
                             };
            
            this.csvReader = new CsvHelper.CsvReader(this.textReader, config);
            // CsvHelper 12 reads the header row only when asked.
            this.csvReader.Read();
            // The first kept row becomes the header; skipped rows before it have already been
            // collected as comments.
            this.csvReader.ReadHeader();

            // Loads the first data row and, because the field list is still empty, builds the
            // fields from the header.
            this.Next();
        }

        public override void Close()
        {
            this.eof = true;
            this.FieldDefs.Clear();
            this.comments.Clear();
            this.csvReader?.Dispose();
            this.csvReader = null;
            this.textReader?.Dispose();
            this.textReader = null;
        }

        public string GetHeader()
        {
            return this.comments.ToString();
        }

        public bool GetEof()
        {
            return this.eof;
        }

        public void Next()
        {
            if (this.csvReader == null)
            {
                throw new Exception("The file is not open.");
            }

            // Read returns false once rows run out; a file with only a header has eof true right
            // after Open.
            this.eof = !this.csvReader.Read();

            if (this.FieldDefs.Count == 0)
            {
                this.DefineFields(this.csvReader.Context.HeaderRecord);
            }
        }
    }
}
