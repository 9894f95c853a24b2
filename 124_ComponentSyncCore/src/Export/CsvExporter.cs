/*
 * Writes CSV rows into a new file as UTF-8 without a byte-order mark; callers call WriteLine once
 * per row and Dispose at the end to flush and close.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using CsvHelper;

namespace ComponentSync.Core.Export
{
    public class CsvExporter : IDisposable
    {
        private readonly StreamWriter streamWriter;

        private readonly CsvWriter csvWriter;

        public CsvExporter(string filePath)
        {
            // FileMode.Create overwrites any existing file.
            streamWriter = new StreamWriter(new FileStream(filePath, FileMode.Create), new UTF8Encoding(false));
            csvWriter = new CsvWriter(streamWriter);
        }

        public void WriteLine(object[] values)
        {
            foreach (object value in values)
            {
                // Invariant culture keeps numbers in one format on every machine, so 1.5 never
                // becomes "1,5"; a null value becomes an empty field.
                csvWriter.WriteField(Convert.ToString(value, CultureInfo.InvariantCulture));
            }

            csvWriter.NextRecord();
        }

        public void Dispose()
        {
            // The CSV writer is disposed first so its buffered output reaches the stream before
            // the stream closes.
            csvWriter?.Dispose();
            streamWriter?.Dispose();
        }
    }
}
