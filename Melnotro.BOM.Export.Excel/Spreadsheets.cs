using System;

namespace Melnotro.BOM.Export.Excel.Contracts.Spreadsheets
{
    /// <summary>
    /// A spreadsheet back end. Rows and columns are 0-based.
    /// </summary>
    public interface IExcel : IDisposable
    {
        void CreateWorkbook(ExcelFileFormat fileFormat);
        void CreateWorkbookTemplated(string templateFileName, ExcelFileFormat fileFormat);
        void OpenWorkbook(string fileName);
        void SaveWorkbook(string fileName);
        string WorkbookFile { get; }

        int AddWorksheet();
        int WorksheetCount { get; }
        void ActivateWorksheet(int index);
        string WorksheetName { get; set; }

        void InsertRows(int rowPosition, int rowCount);
        void CopyRows(int sourceTop, int sourceBottom, int targetTop, IntRange? suggestedUsedColumnRange);
        bool TryGetCellText(int row, int col, out string validText);
        bool IsFormulaCell(int row, int col);
        void SetCellValue(int row, int col, object value);
        void SetCellLink(int row, int col, string url, string text, string tip);
        void WriteRange(int top, int left, object[,] values);
        IntRange UsedRows { get; }
        IntRange UsedColsIn(int row);
        string GetCellAddress(int row, int col);

        void DrawCage(CellRange rect);
        void FillCells(CellRange rect);
        void SetColumnWidth(int col, double widthInches);
        void ApplyPageSettings(IBomPageOptions settings);
        void SetMarkupForNoTemplatedWorkbook();

        int GetPageCount(bool firstSheetOnly);
        byte[] GetPageAsMetafile(int pageIndex, out long dataSize, bool firstSheetOnly);
        void ExportToPdf(string fileName, bool firstSheetOnly);
    }

    public enum ExcelFileFormat
    {
        /// <summary>Excel 97-2003 workbook.</summary>
        Xls,
        /// <summary>Excel workbook.</summary>
        Xlsx,
        /// <summary>Excel macro-enabled workbook.</summary>
        Xlsm,
        /// <summary>Excel 5.0/95 workbook.</summary>
        Xls85,
        Xls97 = Xls,
    }

    /// <summary>
    /// A closed range of indexes.
    /// </summary>
    public struct IntRange
    {
        public IntRange(int min, int max)
        {
            Min = min;
            Max = max;
        }

        public int Min { get; }
        public int Max { get; }
        public int Count => Max - Min + 1;
    }

    /// <summary>
    /// A block of cells, bounds included; void when it holds no cell.
    /// </summary>
    public struct CellRange
    {
        public CellRange(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Left { get; }
        public int Top { get; }
        public int Right { get; }
        public int Bottom { get; }
        public int Width => Right - Left + 1;
        public int Height => Bottom - Top + 1;
        public bool IsVoid => Width <= 0 || Height <= 0;
    }
}

namespace Melnotro.BOM.Export.Excel
{
    /// <summary>
    /// Unit conversions for page setup: mils (1/1000 inch), inches and points (1/72 inch).
    /// </summary>
    public static class ExportHelper
    {
        public static double MilsToInches(int mils) => mils / 1000d;

        public static int InchesToPoints(double inches) => (int)Math.Round(inches * 72);

        public static int MilsToPoints(int mils) => InchesToPoints(MilsToInches(mils));
    }
}
