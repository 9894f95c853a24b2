namespace Melnotro.Csv
{
    using System.Runtime.InteropServices;

    using Rt_CsvFile.Interfaces;

    /// <summary>
    /// COM entry point; callers obtain readers and writers only through these factory methods.
    /// </summary>
    [ComVisible(true)]
    public class Entry
    {
        /// <summary>
        /// A factory method for creating a Csv reader instance.
        /// </summary>
        /// <param name="fileName">The name of the file to open.</param>
        /// <returns>The Csv reader instance.</returns>
        public ICsvReader CreateReader(string fileName)
        {
            return new CsvReader(fileName);
        }

        /// <summary>
        /// A factory method for creating a Csv writer instance.
        /// </summary>
        /// <param name="fileName">The name of the file to create.</param>
        /// <returns>The Csv writer instance.</returns>
        public ICsvWriter CreateWriter(string fileName)
        {
            return new CsvWriter(fileName);
        }
    }
}
