// Stand-in for Spire.XLS: a rectangle of cells of a sheet (1-based, inclusive) read and written in place.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Spire.Xls.Core;
using Spire.Xls.Core.Spreadsheet;

namespace Spire.Xls
{
    public class CellRange : XlsRange
    {
        internal CellRange(Worksheet sheet, int row, int column, int lastRow, int lastColumn)
            : base(sheet, row, column, lastRow, lastColumn)
        {
        }

        public CellRange this[int row, int column] => new CellRange(Sheet, row, column, row, column);

        public CellRange this[int row, int column, int lastRow, int lastColumn] => new CellRange(Sheet, row, column, lastRow, lastColumn);

        public CellRange[] Rows => Enumerable.Range(Row, LastRow - Row + 1)
            .Select(r => new CellRange(Sheet, r, Column, r, LastColumn)).ToArray();
    }

    public class CellStyle
    {
        private readonly XlsRange range;

        internal CellStyle(XlsRange range)
        {
            this.range = range;
        }

        public Color Color
        {
            get => range.First().Color;
            set => range.ForEach(c => c.Color = value);
        }

        public bool WrapText
        {
            get => range.First().WrapText;
            set => range.ForEach(c => c.WrapText = value);
        }
    }

    internal class Cell
    {
        public object Value;
        public Color Color;
        public bool WrapText;
        public VerticalAlignType VerticalAlignment = VerticalAlignType.Bottom;
        public readonly CellBorder[] Borders = { new CellBorder(), new CellBorder(), new CellBorder(), new CellBorder() };

        public void CopyStyle(Cell from)
        {
            Color = from.Color;
            WrapText = from.WrapText;
            VerticalAlignment = from.VerticalAlignment;
            for (var i = 0; i < Borders.Length; i++)
                Borders[i].LineStyle = from.Borders[i].LineStyle;
        }
    }

    internal class CellBorder : IBorder
    {
        public LineStyleType LineStyle { get; set; }
    }
}

namespace Spire.Xls.Core
{
    public interface IXLSRange
    {
        object Value2 { get; set; }
        bool HasExternalFormula { get; }
        void Clear(ExcelClearOptions option);
    }

    public interface IBorder
    {
        LineStyleType LineStyle { get; set; }
    }
}

namespace Spire.Xls.Core.Spreadsheet
{
    using System;

    public class XlsRange : IXLSRange
    {
        private static readonly HashSet<string> ErrorValues = new HashSet<string>
            { "#NULL!", "#DIV/0!", "#VALUE!", "#REF!", "#NAME?", "#NUM!", "#N/A" };

        private const int Left = 0, Top = 1, Right = 2, Bottom = 3;

        internal XlsRange(Worksheet sheet, int row, int column, int lastRow, int lastColumn)
        {
            Sheet = sheet;
            Row = row;
            Column = column;
            LastRow = lastRow;
            LastColumn = lastColumn;
        }

        internal Worksheet Sheet { get; }
        public int Row { get; }
        public int Column { get; }
        public int LastRow { get; }
        public int LastColumn { get; }

        /// <summary>The value of the first cell; setting it fills every cell.</summary>
        public object Value2
        {
            get => Sheet.CellMap.TryGetValue((Row, Column), out var c) ? c.Value : null;
            set => ForEach(c => c.Value = value);
        }

        public bool HasFormula => Value2 is string s && s.StartsWith("=");
        public bool HasExternalFormula => HasFormula && ((string)Value2).Contains("[");
        public bool HasError => Value2 is string s && ErrorValues.Contains(s);

        /// <summary>Without a formula engine, the value a formula gives is its own text.</summary>
        public object FormulaValue => Value2;

        public bool IsBlank => Keys().All(k => !Sheet.CellMap.TryGetValue(k, out var c) || c.Value == null || "".Equals(c.Value));

        public double RowHeight
        {
            get => Sheet.GetRowHeight(Row);
            set
            {
                for (var r = Row; r <= LastRow; r++)
                    Sheet.SetRowHeight(r, value);
            }
        }

        public VerticalAlignType VerticalAlignment
        {
            get => First().VerticalAlignment;
            set => ForEach(c => c.VerticalAlignment = value);
        }

        public CellStyle Style => new CellStyle(this);

        public IEnumerable<IBorder> Borders => Keys().SelectMany(k => Sheet.GetCell(k.Item1, k.Item2).Borders);

        public string RangeAddressLocal => Row == LastRow && Column == LastColumn
            ? Address(Row, Column)
            : Address(Row, Column) + ":" + Address(LastRow, LastColumn);

        public void Clear(ExcelClearOptions option)
        {
            foreach (var k in Keys().ToList())
            {
                if (!Sheet.CellMap.TryGetValue(k, out var c))
                    continue;
                if (option == ExcelClearOptions.ClearAll)
                    Sheet.CellMap.Remove(k);
                else if (option == ExcelClearOptions.ClearContent)
                    c.Value = null;
                else
                    c.CopyStyle(new Cell());
            }
        }

        public void BorderAround(LineStyleType style)
        {
            for (var r = Row; r <= LastRow; r++)
            {
                Sheet.GetCell(r, Column).Borders[Left].LineStyle = style;
                Sheet.GetCell(r, LastColumn).Borders[Right].LineStyle = style;
            }
            for (var col = Column; col <= LastColumn; col++)
            {
                Sheet.GetCell(Row, col).Borders[Top].LineStyle = style;
                Sheet.GetCell(LastRow, col).Borders[Bottom].LineStyle = style;
            }
        }

        public void BorderInside(LineStyleType style)
        {
            foreach (var (r, col) in Keys())
            {
                var borders = Sheet.GetCell(r, col).Borders;
                if (col > Column) borders[Left].LineStyle = style;
                if (col < LastColumn) borders[Right].LineStyle = style;
                if (r > Row) borders[Top].LineStyle = style;
                if (r < LastRow) borders[Bottom].LineStyle = style;
            }
        }

        internal Cell First() => Sheet.GetCell(Row, Column);

        internal void ForEach(Action<Cell> action)
        {
            foreach (var (r, col) in Keys().ToList())
                action(Sheet.GetCell(r, col));
        }

        private IEnumerable<(int, int)> Keys()
        {
            for (var r = Row; r <= LastRow; r++)
                for (var col = Column; col <= LastColumn; col++)
                    yield return (r, col);
        }

        private static string Address(int row, int column)
        {
            var name = "";
            for (var c = column; c > 0; c = (c - 1) / 26)
                name = (char)('A' + (c - 1) % 26) + name;
            return name + row;
        }
    }
}
