/*
 * Holds the column list and the delimiter, quote and comment settings shared by the reader and
 * writer, leaving opening, closing and per-field value access to the subclasses. Fields are built
 * once from a name array, and each points back to this file, so reading or writing a field goes to
 * the subclass indexer.
 */
namespace Melnotro.Csv
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Rt_CsvFile.Interfaces;

    public abstract class CsvFileBase : ICsvBase
    {
        protected readonly string FileName;
        /// <summary>
        /// Positions in this list match each field's Index, and subclasses clear it on Close so a
        /// new header can be defined.
        /// </summary>
        protected readonly List<CsvField> FieldDefs = new List<CsvField>();
        protected string Delimiter { get; set; } = ",";
        protected char QuoteChar { get; set; } = '"';
        protected char CommentChar { get; set; } = '#';

        public CsvFileBase(string fileName)
        {
            this.FileName = fileName;
        }

        public abstract void Open();

        public abstract void Close();
        
        protected void DefineFields(string[] fieldNames)
        {
            // Defining fields twice would duplicate indexes, so a second call fails until the list
            // is cleared.
            if (this.FieldDefs.Count > 0 )
            {
                throw new Exception("Fiels list already defined.");
            }

            for (var i = 0; i < fieldNames.Length; i++)
            {
                this.FieldDefs.Add(new CsvField(this, fieldNames[i], i));
            }
        }

        public string GetDelimiter()
        {
            return this.Delimiter;
        }

        public void SetDelimiter(string argValue)
        {
            this.Delimiter = argValue;
        }

        public char GetQuoteChar()
        {
            return this.QuoteChar;
        }

        public void SetQuoteChar(char argValue)
        {
            this.QuoteChar = argValue;
        }

        public char GetCommentChar()
        {
            return this.CommentChar;
        }

        public void SetCommentChar(char argValue)
        {
            this.CommentChar = argValue;
        }

        public int FieldCount()
        {
            return this.FieldDefs.Count;
        }

        public ICsvField Fields(int argIndex)
        {
            return this.FieldDefs[argIndex];
        }

        /// <summary>
        /// Matches names ignoring case and returns the first match, or null when nothing matches.
        /// </summary>
        public ICsvField FieldByName(string argFieldName)
        {
            return this.FieldDefs.FirstOrDefault(f =>
                string.Equals(f.GetName(), argFieldName, StringComparison.OrdinalIgnoreCase));
        }

        public abstract string this[CsvField field] { get; set; }
    }
}
