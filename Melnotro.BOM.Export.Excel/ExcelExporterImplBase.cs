namespace Melnotro.BOM.Export.Excel
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;
    using ActiveBOM;
    using Contracts.Spreadsheets;
    using Schema;

    /// <summary>
    /// Writes the BOM into a spreadsheet. Without a template the first sheet gets the column
    /// captions on its first row and one row per BOM line. With a template, fields "&amp;&lt;Name&gt;"
    /// in its cells are filled: the first row that names a BOM column is repeated for every BOM
    /// line and filled from that line, all other fields come from the export parameters.
    /// </summary>
    public abstract class ExcelExporterImplBase : BomExporterImpl
    {
        private const double PixelsPerInch = 96d;
        private const int DefaultColumnWidth = 100;
        private static readonly Regex Field = new Regex("&<([^>]+)>");

        protected abstract IExcel GetExcel();

        public override string[] Export()
        {
            using (var xl = GetExcel())
            {
                Export(xl, Configuration, Manager, Progress);
                xl.SaveWorkbook(Configuration.OutputFile);
            }

            return new[] { Configuration.OutputFile };
        }

        public override Task<string[]> ExportAsync()
        {
            return Task.FromResult(Export());
        }

        public static void Export(IExcel xl, IBomExportConfiguration configuration, IBomManager manager, IProgressCallback progress)
        {
            var columns = GetColumns(manager);
            var lines = manager.Schema.Components.ToList();
            var format = GetFileFormat(configuration.OutputFile);
            progress?.Init("Exporting BOM", lines.Count);

            if (string.IsNullOrEmpty(configuration.TemplateFilePath))
            {
                xl.CreateWorkbook(format);
                WriteTable(xl, columns, lines, progress);
                xl.SetMarkupForNoTemplatedWorkbook();
                xl.ApplyPageSettings(configuration.PageOptions);
            }
            else
            {
                xl.CreateWorkbookTemplated(configuration.TemplateFilePath, format);
                FillTemplate(xl, configuration.Parameters, columns, lines, progress);
                if (configuration.ApplyPageOptionsForTemplatedOutput)
                {
                    xl.ApplyPageSettings(configuration.PageOptions);
                }
            }

            progress?.Finish();
        }

        private static ExcelFileFormat GetFileFormat(string outputFile)
        {
            switch (Path.GetExtension(outputFile)?.ToLowerInvariant())
            {
                case ".xls":
                    return ExcelFileFormat.Xls;
                case ".xlsm":
                    return ExcelFileFormat.Xlsm;
                default:
                    return ExcelFileFormat.Xlsx;
            }
        }

        /// <summary>
        /// The visible columns that the schema defines, in the visible order, with their aliases
        /// as captions where the Active BOM gives them.
        /// </summary>
        private static List<Column> GetColumns(IBomManager manager)
        {
            var aliases = manager.IsActiveBom()
                ? manager.AsActiveBom().Options.ColumnsAliases.Where(a => !string.IsNullOrWhiteSpace(a.Item2)).ToDictionary(a => a.Item1, a => a.Item2, StringComparer.OrdinalIgnoreCase)
                : new Dictionary<string, string>();
            var defined = new HashSet<string>(manager.Schema.ParameterDefinitions.Select(d => d.Name), StringComparer.OrdinalIgnoreCase);

            return manager.Options.VisibleOrder
                .Where(v => defined.Contains(v.Item1))
                .Select(v => new Column(v.Item1, aliases.TryGetValue(v.Item1, out var alias) ? alias : v.Item1, v.Item2 > 0 ? v.Item2 : DefaultColumnWidth))
                .ToList();
        }

        private static object GetValue(IBomComponent line, string name)
        {
            return line.Parameters.Value[name];
        }

        private static void WriteTable(IExcel xl, List<Column> columns, List<IBomComponent> lines, IProgressCallback progress)
        {
            var values = new object[lines.Count + 1, columns.Count];
            for (var c = 0; c < columns.Count; c++)
            {
                values[0, c] = columns[c].Caption;
                xl.SetColumnWidth(c, columns[c].Width / PixelsPerInch);
            }

            for (var r = 0; r < lines.Count; r++)
            {
                for (var c = 0; c < columns.Count; c++)
                {
                    values[r + 1, c] = GetValue(lines[r], columns[c].Name);
                }
                progress?.Update(1);
            }

            xl.WriteRange(0, 0, values);
            xl.DrawCage(new CellRange(0, 0, columns.Count - 1, lines.Count));
        }

        private static void FillTemplate(IExcel xl, IParameterList parameters, List<Column> columns, List<IBomComponent> lines, IProgressCallback progress)
        {
            var names = new HashSet<string>(columns.Select(c => c.Name), StringComparer.OrdinalIgnoreCase);
            var fields = new List<Tuple<int, int, string>>();
            var used = xl.UsedRows;
            for (var row = used.Min; row <= used.Max; row++)
            {
                var cols = xl.UsedColsIn(row);
                for (var col = cols.Min; col <= cols.Max; col++)
                {
                    if (xl.TryGetCellText(row, col, out var text) && !xl.IsFormulaCell(row, col) && Field.IsMatch(text))
                    {
                        fields.Add(Tuple.Create(row, col, text));
                    }
                }
            }

            var lineRow = fields.Where(f => Field.Matches(f.Item3).Cast<Match>().Any(m => names.Contains(m.Groups[1].Value))).Select(f => (int?)f.Item1).FirstOrDefault();
            foreach (var field in fields.Where(f => f.Item1 != lineRow))
            {
                xl.SetCellValue(field.Item1, field.Item2, Fill(field.Item3, null, parameters));
            }

            if (lineRow == null)
            {
                return;
            }

            var row0 = lineRow.Value;
            var lineFields = fields.Where(f => f.Item1 == row0).ToList();
            if (lines.Count > 1)
            {
                var lineColumns = xl.UsedColsIn(row0);
                xl.InsertRows(row0 + 1, lines.Count - 1);
                for (var i = 1; i < lines.Count; i++)
                {
                    xl.CopyRows(row0, row0, row0 + i, lineColumns);
                }
            }

            if (lines.Count == 0)
            {
                lineFields.ForEach(f => xl.SetCellValue(f.Item1, f.Item2, string.Empty));
            }

            for (var i = 0; i < lines.Count; i++)
            {
                foreach (var field in lineFields)
                {
                    xl.SetCellValue(row0 + i, field.Item2, Fill(field.Item3, lines[i], parameters));
                }
                progress?.Update(1);
            }
        }

        /// <summary>
        /// A cell that is one field alone takes the value itself (numbers stay numbers); fields in
        /// text are replaced by their text. A field with no value is left as it is.
        /// </summary>
        private static object Fill(string text, IBomComponent line, IParameterList parameters)
        {
            Func<string, object> value = name =>
            {
                if (line != null && line.Parameters.Contains(name))
                    return GetValue(line, name);
                return parameters != null && parameters.TryGet(name, out var parameter) ? parameter : null;
            };

            var single = Field.Match(text);
            if (single.Success && single.Length == text.Length)
            {
                return value(single.Groups[1].Value) ?? text;
            }

            return Field.Replace(text, m => ConvertFrom<object>.ToString(value(m.Groups[1].Value) ?? m.Value));
        }

        private sealed class Column
        {
            public Column(string name, string caption, int width)
            {
                Name = name;
                Caption = caption;
                Width = width;
            }

            public string Name { get; }
            public string Caption { get; }
            public int Width { get; }
        }
    }
}
