// Stand-in for Spire.XLS: a sheet keeping its cells, row heights, column widths, links and page setup.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Spire.Xls
{
    public class Worksheet
    {
        internal const double StandardRowHeight = 15;
        internal const double StandardColumnWidth = 8.43;
        // Points taken by one character unit of column width.
        private const double CharWidthPoints = 5.25;

        private readonly Workbook workbook;
        internal readonly Dictionary<(int, int), Cell> CellMap = new Dictionary<(int, int), Cell>();
        private readonly Dictionary<int, double> rowHeights = new Dictionary<int, double>();
        private readonly Dictionary<int, double> columnWidths = new Dictionary<int, double>();

        internal Worksheet(Workbook workbook)
        {
            this.workbook = workbook;
        }

        public string Name { get; set; }
        public PageSetup PageSetup { get; } = new PageSetup();
        public List<int> VPageBreaks { get; } = new List<int>();
        public List<int> HPageBreaks { get; } = new List<int>();
        public HyperLinksCollection HyperLinks { get; } = new HyperLinksCollection();

        public int LastRow => CellMap.Count == 0 ? 0 : CellMap.Keys.Max(k => k.Item1);
        public int LastColumn => CellMap.Count == 0 ? 0 : CellMap.Keys.Max(k => k.Item2);

        /// <summary>Index it with [row, column] or [firstRow, firstColumn, lastRow, lastColumn], 1-based.</summary>
        public CellRange Range => AllocatedRange;
        public CellRange AllocatedRange => new CellRange(this, 1, 1, Math.Max(LastRow, 1), Math.Max(LastColumn, 1));
        public CellRange[] Rows => AllocatedRange.Rows;
        public CellRange[] Cells => CellMap.Keys.OrderBy(k => k).Select(k => new CellRange(this, k.Item1, k.Item2, k.Item1, k.Item2)).ToArray();

        public void Activate() => workbook.ActiveSheet = this;

        public void InsertRow(int rowIndex, int rowCount, InsertOptionsType options)
        {
            foreach (var entry in CellMap.Where(e => e.Key.Item1 >= rowIndex).OrderByDescending(e => e.Key.Item1).ToList())
            {
                CellMap.Remove(entry.Key);
                CellMap[(entry.Key.Item1 + rowCount, entry.Key.Item2)] = entry.Value;
            }
            foreach (var entry in rowHeights.Where(e => e.Key >= rowIndex).OrderByDescending(e => e.Key).ToList())
            {
                rowHeights.Remove(entry.Key);
                rowHeights[entry.Key + rowCount] = entry.Value;
            }
            var formatRow = options == InsertOptionsType.FormatAsBefore ? rowIndex - 1
                : options == InsertOptionsType.FormatAsAfter ? rowIndex + rowCount : 0;
            foreach (var entry in CellMap.Where(e => e.Key.Item1 == formatRow).ToList())
                for (var row = rowIndex; row < rowIndex + rowCount; row++)
                    GetCell(row, entry.Key.Item2).CopyStyle(entry.Value);
        }

        public void Copy(CellRange source, CellRange destination, bool isCopyValues, bool isCopyStyle, bool isCopyMergeCells)
        {
            var copies = new List<(int, int, Cell)>();
            for (var row = source.Row; row <= source.LastRow; row++)
                for (var col = source.Column; col <= source.LastColumn; col++)
                    if (source.Sheet.CellMap.TryGetValue((row, col), out var cell))
                        copies.Add((row - source.Row + destination.Row, col - source.Column + destination.Column, cell));
            foreach (var (row, col, cell) in copies)
            {
                var target = destination.Sheet.GetCell(row, col);
                if (isCopyValues)
                    target.Value = cell.Value;
                if (isCopyStyle)
                    target.CopyStyle(cell);
            }
        }

        public void InsertArray(object[,] values, int firstRow, int firstColumn)
        {
            for (var i = 0; i < values.GetLength(0); i++)
                for (var j = 0; j < values.GetLength(1); j++)
                    GetCell(firstRow + i, firstColumn + j).Value = values[i, j];
        }

        public void SetColumnWidth(int columnIndex, double width) => columnWidths[columnIndex] = width;

        /// <summary>The stand-in renders nothing: the stream is left as it is.</summary>
        public void ToEMFStream(Stream stream, int firstRow, int firstColumn, int lastRow, int lastColumn)
        {
        }

        internal double GetRowHeight(int row) => rowHeights.TryGetValue(row, out var h) ? h : StandardRowHeight;
        internal void SetRowHeight(int row, double height) => rowHeights[row] = height;

        internal Cell GetCell(int row, int column)
        {
            if (!CellMap.TryGetValue((row, column), out var cell))
                CellMap[(row, column)] = cell = new Cell();
            return cell;
        }

        internal IEnumerable<KeyValuePair<(int, int), object>> CellsWithValues()
            => CellMap.Where(e => e.Value.Value != null).OrderBy(e => e.Key)
                .Select(e => new KeyValuePair<(int, int), object>(e.Key, e.Value.Value));

        /// <summary>
        /// Splits the used range at the manual breaks and where rows or columns overflow the
        /// printable page (at the zoom, or unbounded along an axis fitted to one page).
        /// </summary>
        internal Dictionary<int, PageColRow> SplitPages()
        {
            var setup = PageSetup;
            var (paperWidth, paperHeight) = setup.PaperInches();
            var scale = setup.IsFitToPage ? 1 : 100.0 / Math.Max(setup.Zoom, 1);
            var heightBudget = setup.IsFitToPage && setup.FitToPagesTall == 1 ? 0
                : (paperHeight - setup.TopMargin - setup.BottomMargin) * 72 * scale;
            var widthBudget = setup.IsFitToPage && setup.FitToPagesWide == 1 ? 0
                : (paperWidth - setup.LeftMargin - setup.RightMargin) * 72 * scale;
            var rows = Spans(Math.Max(LastRow, 1), HPageBreaks, heightBudget, GetRowHeight);
            var cols = Spans(Math.Max(LastColumn, 1), VPageBreaks, widthBudget,
                c => (columnWidths.TryGetValue(c, out var w) ? w : StandardColumnWidth) * CharWidthPoints);
            var pages = new Dictionary<int, PageColRow>();
            if (setup.Order == OrderType.OverThenDown)
            {
                foreach (var r in rows)
                    foreach (var c in cols)
                        pages.Add(pages.Count, new PageColRow { StartRow = r.Item1, EndRow = r.Item2, StartCol = c.Item1, EndCol = c.Item2 });
            }
            else
            {
                foreach (var c in cols)
                    foreach (var r in rows)
                        pages.Add(pages.Count, new PageColRow { StartRow = r.Item1, EndRow = r.Item2, StartCol = c.Item1, EndCol = c.Item2 });
            }
            return pages;
        }

        private static List<(int, int)> Spans(int last, List<int> breaks, double budget, Func<int, double> size)
        {
            var spans = new List<(int, int)>();
            var start = 1;
            double used = 0;
            for (var i = 1; i <= last; i++)
            {
                var s = size(i);
                if (i > start && (breaks.Contains(i) || (budget > 0 && used + s > budget)))
                {
                    spans.Add((start, i - 1));
                    start = i;
                    used = 0;
                }
                used += s;
            }
            spans.Add((start, last));
            return spans;
        }
    }

    public class PageSetup
    {
        public PageOrientationType Orientation { get; set; }
        public PaperSizeType PaperSize { get; set; } = PaperSizeType.PaperLetter;
        public bool CenterHorizontally { get; set; }
        public bool CenterVertically { get; set; }
        public double LeftMargin { get; set; } = 0.7;
        public double TopMargin { get; set; } = 0.75;
        public double RightMargin { get; set; } = 0.7;
        public double BottomMargin { get; set; } = 0.75;
        public double HeaderMarginInch { get; set; } = 0.3;
        public double FooterMarginInch { get; set; } = 0.3;
        public int Zoom { get; set; } = 100;
        public int FitToPagesWide { get; set; } = 1;
        public int FitToPagesTall { get; set; } = 1;
        public bool IsFitToPage { get; set; }
        public OrderType Order { get; set; }
        public bool BlackAndWhite { get; set; }
        public string PrintTitleRows { get; set; }

        internal (double, double) PaperInches()
        {
            (double, double) size;
            switch (PaperSize)
            {
                case PaperSizeType.PaperLegal: size = (8.5, 14); break;
                case PaperSizeType.PaperA3: size = (11.69, 16.54); break;
                case PaperSizeType.PaperA4: size = (8.27, 11.69); break;
                default: size = (8.5, 11); break;
            }
            return Orientation == PageOrientationType.Landscape ? (size.Item2, size.Item1) : size;
        }
    }

    public class HyperLinksCollection : List<HyperLink>
    {
        public HyperLink Add(CellRange range)
        {
            var link = new HyperLink(range);
            Add(link);
            return link;
        }
    }

    public class HyperLink
    {
        internal HyperLink(CellRange range)
        {
            Range = range;
        }

        public CellRange Range { get; }
        public HyperLinkType Type { get; set; }
        public string Address { get; set; }
        public string ScreenTip { get; set; }

        /// <summary>The text shown is the linked cell's text.</summary>
        public string TextToDisplay
        {
            get => Range.Value2?.ToString();
            set => Range.Value2 = value;
        }
    }
}
