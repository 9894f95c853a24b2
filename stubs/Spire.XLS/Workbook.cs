// Stand-in for Spire.XLS: a workbook of sheets whose cells are kept in memory and saved as plain XML.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Spire.Xls
{
    public class Workbook : IDisposable
    {
        public Workbook()
        {
            Worksheets = new WorksheetsCollection(this);
            Worksheets.Add();
        }

        public WorksheetsCollection Worksheets { get; }
        public Worksheet ActiveSheet { get; internal set; }
        public string FileName { get; private set; }

        public void LoadFromFile(string fileName)
        {
            Load(fileName);
            FileName = fileName;
        }

        public void LoadTemplateFromFile(string fileName) => Load(fileName);

        public void SaveToFile(string fileName, ExcelVersion version)
        {
            Save(fileName, version.ToString());
            FileName = fileName;
        }

        /// <summary>Every format, PDF too, gets the plain cell file: the stand-in renders nothing.</summary>
        public void SaveToFile(string fileName, FileFormat format) => Save(fileName, format.ToString());

        /// <summary>The stand-in has no formula engine: formula cells keep their text.</summary>
        public void CalculateAllValue()
        {
        }

        /// <summary>One entry a sheet, in sheet order: its pages by index.</summary>
        public List<Dictionary<int, PageColRow>> GetSplitPageInfo() => Worksheets.Select(s => s.SplitPages()).ToList();

        public void Dispose()
        {
        }

        private void Save(string fileName, string format)
        {
            new XElement("workbook", new XAttribute("format", format),
                Worksheets.Select(s => new XElement("sheet", new XAttribute("name", s.Name ?? ""),
                    s.CellsWithValues().Select(c => new XElement("cell",
                        new XAttribute("row", c.Key.Item1), new XAttribute("column", c.Key.Item2),
                        new XAttribute("type", c.Value.GetType().FullName),
                        Convert.ToString(c.Value, CultureInfo.InvariantCulture))))))
                .Save(fileName);
        }

        private void Load(string fileName)
        {
            Worksheets.Clear();
            foreach (var sheetElement in XElement.Load(fileName).Elements("sheet"))
            {
                var sheet = Worksheets.Add();
                sheet.Name = (string)sheetElement.Attribute("name");
                foreach (var c in sheetElement.Elements("cell"))
                {
                    var type = Type.GetType((string)c.Attribute("type")) ?? typeof(string);
                    sheet.Range[(int)c.Attribute("row"), (int)c.Attribute("column")].Value2 =
                        Convert.ChangeType(c.Value, type, CultureInfo.InvariantCulture);
                }
            }
            if (Worksheets.Count == 0)
                Worksheets.Add();
            ActiveSheet = Worksheets[0];
        }
    }

    public class WorksheetsCollection : IEnumerable<Worksheet>
    {
        private readonly Workbook workbook;
        private readonly List<Worksheet> sheets = new List<Worksheet>();

        internal WorksheetsCollection(Workbook workbook)
        {
            this.workbook = workbook;
        }

        public int Count => sheets.Count;
        public Worksheet this[int index] => sheets[index];

        public Worksheet Add()
        {
            var number = sheets.Count + 1;
            while (sheets.Any(s => s.Name == "Sheet" + number))
                number++;
            var sheet = new Worksheet(workbook) { Name = "Sheet" + number };
            sheets.Add(sheet);
            if (workbook.ActiveSheet == null)
                workbook.ActiveSheet = sheet;
            return sheet;
        }

        public int IndexOf(Worksheet sheet) => sheets.IndexOf(sheet);

        public void RemoveAt(int index)
        {
            var sheet = sheets[index];
            sheets.RemoveAt(index);
            if (workbook.ActiveSheet == sheet)
                workbook.ActiveSheet = sheets.FirstOrDefault();
        }

        internal void Clear()
        {
            sheets.Clear();
            workbook.ActiveSheet = null;
        }

        public IEnumerator<Worksheet> GetEnumerator() => sheets.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class PageColRow
    {
        public int StartRow { get; set; }
        public int EndRow { get; set; }
        public int StartCol { get; set; }
        public int EndCol { get; set; }
    }
}
