/*
 * Writes a delimited file through CsvHelper and refuses to overwrite an existing file. After Open,
 * the caller defines the fields, which also writes them as the header row, then repeats AddRow,
 * sets values through the fields, and calls WriteRow. Only one unsaved row exists at a time, held
 * in an array sized to the field count. Comments and free lines are written as single-field
 * records.
 */
namespace Melnotro.Csv
{
    using System;
    using System.IO;

    using CsvHelper;
    using CsvHelper.Configuration;

    using RT_CommonInterfaces;

    using Rt_CsvFile.Interfaces;

    public class CsvWriter : CsvFileBase, ICsvWriter
    {
        private TextWriter textWriter;
        private CsvHelper.CsvWriter csvWriter;
        private string[] currentRow;

        public CsvWriter(string fileName)
            : base(fileName)
        {
        }

        public override void Open()
        {
            if (this.textWriter != null)
            {
                throw new Exception("The file is already open.");
            }

            if (string.IsNullOrWhiteSpace(this.FileName))
            {
                throw new Exception("The file name is not specified.");
            }

            if (File.Exists(this.FileName))
            {
                throw new Exception($"File already exists: {this.FileName}.");
            }

            this.textWriter = File.CreateText(this.FileName);
            // Delimiter and quote are read here, so they must be set before Open to take effect.
            var config = new Configuration { Delimiter = this.Delimiter, Quote = this.QuoteChar };
            this.csvWriter = new CsvHelper.CsvWriter(this.textWriter, config);
        }

        public override void Close()
        {
            this.currentRow = null;
            this.FieldDefs.Clear();
            this.csvWriter?.Dispose();
            this.csvWriter = null;
            this.textWriter?.Dispose();
            this.textWriter = null;
        }

        private void WriteRecord(string[] record)
        {
            if (this.csvWriter == null)
            {
                throw new Exception("The file is not open.");
            }

            foreach (var t in record)
            {
                this.csvWriter.WriteField(t);
            }

            this.csvWriter.NextRecord();
        }

        public void WriteLine(string argValue)
        {
            if (this.csvWriter == null)
            {
                throw new Exception("The file is not open.");
            }

            // The whole text goes out as one field, so a delimiter inside it does not split it
            // into columns.
            this.csvWriter.WriteField(argValue);
            this.csvWriter.NextRecord();
        }

        private void CheckCurrentRow()
        {
            if (this.currentRow == null)
            {
                throw new Exception("The current record does not exist.");
            }
        }

        public void AddRow()
        {
            if (this.currentRow != null)
            {
                throw new Exception("The current record is not saved yet.");
            }

            if (this.FieldDefs.Count == 0)
            {
                throw new Exception("The field list is not defined.");
            }

            // Every value starts as null until set, and the row is sized from the fields defined
            // at this moment.
            this.currentRow = new string[this.FieldDefs.Count];
        }

        public void WriteRow()
        {
            this.CheckCurrentRow();
            // currentRow is cleared before writing, so if WriteRecord throws the row is dropped
            // and AddRow can start a new one.
            var record = this.currentRow;
            this.currentRow = null;
            this.WriteRecord(record);
        }

        public override string this[CsvField field]
        {
            get
            {
                this.CheckCurrentRow();
                // A field whose value has not been set yet reads back as null.
                return this.currentRow[field.Index];
            }

            set
            {
                this.CheckCurrentRow();
                this.currentRow[field.Index] = value;
            }
        }

        /// <summary>
        /// Copies the names out of the IStrings list, defines fields from them and writes them at
        /// once as the header row, so this must follow Open and come before the first AddRow.
        /// </summary>
        public void DefineFields(IStrings argFieldNames)
        {
            var count = argFieldNames.GetCount();
            var fieldNames = new string[count];
            for (var i = 0; i < count; i++)
            {
                fieldNames[i] = argFieldNames.GetItem(i);
            }

            this.DefineFields(fieldNames);
            this.WriteRecord(fieldNames);
        }

        public void WriteComment(string argValue)
        {
            // The comment character is put in front with no separator; for example, comment
            // character '#' and text 'note' give the line #note.
            this.WriteLine($"{this.CommentChar}{argValue}");
        }
    }
}
