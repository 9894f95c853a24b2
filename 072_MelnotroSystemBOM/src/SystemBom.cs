/*
 * Models a whole system BOM: header quantities and totals, an item list and column aliases. Saving
 * converts to SystemBomDto and lets it write the stream, and loading reads a SystemBomDto and
 * converts it back. On export, the union of item parameter names becomes columns with
 * attribute-safe names, and each row is keyed by those names. On import, the names are mapped back
 * to captions through the column table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DataModel = Melnotro.SystemBOM.DataModel;
namespace Melnotro.SystemBOM
{
    public sealed class SystemBom
    {
        /// <summary>
        /// Matches text that is removed before parsing: a low surrogate with no high one before it,
        /// a high surrogate with no low one after it, listed control and noncharacter code points,
        /// and hexadecimal character references to low control codes.
        /// </summary>
        private static readonly Regex InvalidXmlChars = new Regex(@"(?<![\uD800-\uDBFF])[\uDC00-\uDFFF]|[\uD800-\uDBFF](?![\uDC00-\uDFFF])|[\x00-\x08\x0B\x0C\x0E-\x1F\x7F-\x9F\uFEFF\uFFFE\uFFFF]|&#x([0-8BCEFbcef]|1[0-9A-Fa-f]);", RegexOptions.Compiled);
        public uint ProductionQuantity { get; set; }
        public string Currency { get; set; }
        public bool MultiVariant { get; set; }
        public double ActualPriceTotal { get; set; }
        public double ActualPricePerBoard { get; set; }
        public double TargetPriceTotal { get; set; }
        public double TargetPricePerBoard { get; set; }
        public List<BomItem> Items { get; private set; } = new List<BomItem>();
        /// <summary>
        /// Keyed by the parameter name as it appears in items, using the default case-sensitive
        /// comparer.
        /// </summary>
        public Dictionary<string, string> ColumnAliases { get; private set; } = new Dictionary<string, string>();
        public static explicit operator DataModel.SystemBomDto(SystemBom systemBom)
        {
            // columns
            List<string> paramNames = systemBom.Items.SelectMany(item => item.Parameters.Select(p => p.Key)).Distinct(StringComparer.OrdinalIgnoreCase).OrderBy(pn => pn, StringComparer.OrdinalIgnoreCase).ToList();
            // Names are distinct case-insensitively and sorted, keeping the first spelling met.
            // The set starts with every original name so that a sanitized name cannot take a real
            // one: with "A B" and "A_B", "A B" sorts first and becomes "A_B1", while "A_B" keeps
            // its name.
            var usedParamNames = new HashSet<string>(paramNames, StringComparer.OrdinalIgnoreCase);
            // Starts at -1 so the pre-increment numbers columns from 0, and Index and ColIndex get
            // the same value.
            int colIndex = -1;
            List<DataModel.ColumnDto> columns = paramNames.Select(pn => new DataModel.ColumnDto
            {
                Name = usedParamNames.ParamNameToUniqueXmlAttrName(pn),
                Caption = pn,
                Alias = systemBom.ColumnAliases.GetValue(pn),
                Index = ++colIndex,
                BandIndex = 0,
                RowIndex = 0,
                ColIndex = colIndex,
                Width = 100
            }).ToList();

            // rows
            IEnumerable<DataModel.RowDto> rows = systemBom.Items.Select(item => new DataModel.RowDto
            {
                Parameters = columns.Select(c => new KeyValuePair<string, string>(c.Name, item.Parameters.GetValue(c.Caption))).ToDictionary(p => p.Key, p => p.Value),
                Manufacturers = item.Manufacturers.Count > 0 ? item.Manufacturers.Select(m => (DataModel.ManufacturerDataDto)m).ToArray() : null
            });

            // Each row gets a value for every column, looked up by caption in the item's
            // case-insensitive map, with null where the item lacks that parameter. An empty
            // manufacturer list becomes null. The header has a fixed version and a single band
            // that every column's BandIndex 0 points to.
            return new DataModel.SystemBomDto
            {
                ExportVersion = "2.0",
                ProductionQuantity = systemBom.ProductionQuantity,
                Currency = systemBom.Currency,
                MultiVariant = systemBom.MultiVariant,
                ActualPriceTotal = systemBom.ActualPriceTotal,
                ActualPricePerBoard = systemBom.ActualPricePerBoard,
                TargetPriceTotal = systemBom.TargetPriceTotal,
                TargetPricePerBoard = systemBom.TargetPricePerBoard,
                Bands = new[]
                {
                    new DataModel.BandDto { Caption = "" }
                },
                Columns = columns.ToArray(),
                Rows = rows.ToArray()
            };
        }
        public static explicit operator SystemBom(DataModel.SystemBomDto systemBomDto)
        {
            // Maps each attribute name back to its caption. Duplicate column names make
            // ToDictionary throw, and a row attribute with no column throws KeyNotFoundException
            // in the lookup below.
            var columns = systemBomDto.Columns.ToDictionary(c => c.Name, c => c.Caption);
            // Only columns with a non-empty alias produce an entry, keyed by caption as on export.
            var aliases = systemBomDto.Columns.Where(c => !string.IsNullOrEmpty(c.Alias)).ToDictionary(c => c.Caption, c => c.Alias);
            IEnumerable<BomItem> items = systemBomDto.Rows.Select(row => new BomItem
            {
                Parameters = row.Parameters.ToDictionary(p => columns[p.Key], p => p.Value),
                Manufacturers = row.Manufacturers?.Select(m => (ManufacturerData)m).ToList() ?? new List<ManufacturerData>()
            });

            return new SystemBom
            {
                ProductionQuantity = systemBomDto.ProductionQuantity,
                Currency = systemBomDto.Currency,
                MultiVariant = systemBomDto.MultiVariant,
                ActualPriceTotal = systemBomDto.ActualPriceTotal,
                ActualPricePerBoard = systemBomDto.ActualPricePerBoard,
                TargetPriceTotal = systemBomDto.TargetPriceTotal,
                TargetPricePerBoard = systemBomDto.TargetPricePerBoard,
                Items = items.ToList(),
                ColumnAliases = aliases
            };
        }
        /// <summary>
        /// Reads the whole file into a string and strips the regex matches first, so those
        /// characters never reach the parser.
        /// </summary>
        public static SystemBom LoadAndSkipInvalidChars(string filePath)
        {
            string str = File.ReadAllText(filePath);
            using (var reader = new StringReader(InvalidXmlChars.Replace(str, string.Empty)))
                return (SystemBom)DataModel.SystemBomDto.Load(reader);
        }
        public static SystemBom Load(string filePath)
        {
            using (var stream = File.OpenRead(filePath))
                return Load(stream);
        }
        public static SystemBom Load(Stream stream)
        {
            return (SystemBom)DataModel.SystemBomDto.Load(stream);
        }
        public void Save(string filePath)
        {
            // File.Create overwrites an existing file.
            using (var stream = File.Create(filePath))
                Save(stream);
        }
        public void Save(Stream stream)
        {
            ((DataModel.SystemBomDto)this).Save(stream);
        }
    }
}
