/*
 * Describes one column by its name and zero-based position, and reads or writes its value in the
 * current row through the owning file's indexer, so a field only gives values while that file
 * holds a row.
 */
namespace Melnotro.Csv
{
    using Rt_CsvFile.Interfaces;

    public class CsvField : ICsvField
    {
        private readonly CsvFileBase file;

        public CsvField(CsvFileBase file, string name, int index)
        {
            this.file = file;
            this.Name = name;
            this.Index = index;
        }

        public string Name { get; }

        public string GetName()
        {
            return this.Name;
        }

        public int Index { get; }

        public int GetFieldIndex()
        {
            return this.Index;
        }

        public string GetAsString()
        {
            return this.file[this];
        }

        public void SetAsString(string argValue)
        {
            this.file[this] = argValue;
        }
    }
}
