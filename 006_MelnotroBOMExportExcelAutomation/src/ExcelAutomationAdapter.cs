using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Melnotro.BOM.Export.Excel.Contracts.Spreadsheets;
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using System;
using System.Runtime.InteropServices;
using System.Security;
using Math = System.Math;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace Melnotro.BOM.Export.Excel.Automation
{
    public class ExcelAutomationAdapter : IExcel, IDisposable
    {
        private static readonly string excelNotSupportedMsg =
                "Installed Microsoft Excel is not supported for BOM generation.\nPlease select the Generic XLS file format, or install a supported version of Microsoft Excel.";
        private static readonly HashSet<string> unsupportedExcelVersions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            @"Excel.Application.2",  //  1987    // Z.
            @"Excel.Application.3",  //  1990    // “Excel 3.0”
            @"Excel.Application.4",  //  1992    // “Excel 4.0”
            @"Excel.Application.5",  //  1993    // “Excel 5.0”
            @"Excel.Application.7",  //  1995    // “Excel 95”
            @"Excel.Application.8",  //  1997    // “Excel 97”
            @"Excel.Application.9",  //  1999    // “Excel 2000”
            @"Excel.Application.10", //  2001    // “Excel XP”
            @"Excel.Application.11", //  2003    // “Excel 2003”
        };

        private readonly Application excelApp;
        private Workbook workbook;
        private ExcelFileFormat? targetFileFormat;
        private object[,] usedRangeCache;
        private IntRange usedRangeRow;
        private IntRange usedRangeColumn;

        /// <summary>
        /// Check whether MS Excel supported (unavailability reason is not null)
        /// </summary>
        /// <param name="unavailabilityReason">null if Excel is available</param>
        /// <returns>True if Excel is available</returns>
        public static bool IsAvailable(out string unavailabilityReason)
        {
            //check existence of Excel
            if (Type.GetTypeFromProgID(@"Excel.Application") == null)
            {
                unavailabilityReason = @"Microsoft Excel is not installed.";
                return false;
            }
            if (!IsExcelVersionSupported())
            {
                unavailabilityReason = excelNotSupportedMsg;
                return false;
            }
            unavailabilityReason = null;
            return true;
        }

        //Microsoft.Office.Interop.Excel library has redefined complex types for all corba calls which breaks powerful C# support of dynamic typing.
        //The following declaration are forced to use the original type of underlying COM object.
        //Casts in most of cases are just redundant and are used just to declare a type of expression and to indicate initial code.
        private Worksheet ActiveSheet { get { return (Worksheet) workbook.ActiveSheet; } }

        private readonly Dictionary<int, XlSheetVisibility> sheetIdxAndVisibilities = new Dictionary<int, XlSheetVisibility>();

        public ExcelAutomationAdapter()
        {
            if (!IsExcelVersionSupported())
                throw new ExcelNotSupportedException(excelNotSupportedMsg);

            try {
                excelApp = (Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid(@"00024500-0000-0000-C000-000000000046")));
                excelApp.DisplayAlerts = false;
                excelApp.ErrorCheckingOptions.BackgroundChecking = false;
            } catch (Exception) {
                throw new ExcelNotFoundException();
            }
        }

        /// <summary>
        /// Only one workbook is handled per instance; creating or opening a second throws
        /// InvalidOperationException.
        /// </summary>
        public void CreateWorkbook(ExcelFileFormat fileFormat)
        {
            if (workbook != null)
                throw new InvalidOperationException();
            workbook = excelApp.Workbooks.Add(Missing.Value);
            targetFileFormat = fileFormat;
        }

        public void CreateWorkbookTemplated(string templateFileName, ExcelFileFormat fileFormat)
        {
            if (workbook != null)
                throw new InvalidOperationException();
            // The template is opened as is and later saved under a new name in the chosen format.
            workbook = excelApp.Workbooks.Open(templateFileName, Missing.Value,
                Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
            targetFileFormat = fileFormat;
            // Hidden sheets are made visible so they can be activated; their original visibility
            // is stored by index and restored on save or PDF export.
            SetAllSheetsUnhiddenToAllowActivation();
        }

        public void OpenWorkbook(string fileName)
        {
            if (workbook != null)
                throw new InvalidOperationException();
            workbook = excelApp.Workbooks.Open(fileName, Missing.Value,
                Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
        }

        public void SaveWorkbook(string fileName)
        {
            if (workbook == null)
                throw new InvalidOperationException();

            //delete existing file if present
            //Do it first, because Excel remove file before save and may throw the same exception.
            //The class has to report about the problem before errors will propagate from external code to outer layers.
            if (File.Exists(fileName))
            {
                try
                {
                    File.Delete(fileName);
                }
                catch (Exception)
                {
                    throw new FileLockedCannotWriteException(fileName);
                }
            }

            try
            {
                // Creating and deleting an empty file at the full path proves the folder is
                // writable before Excel is asked to save.
                fileName = Path.GetFullPath(fileName);
                File.Open(fileName, FileMode.Create, FileAccess.ReadWrite).Dispose();
                File.Delete(fileName);
            }
            catch (Exception ex)
            {
                throw new BomExportException("Inaccessible output file path '" + fileName + "'. " + ex.Message);
            }

            //some formulas are not updated unless all cells re-evaluated manually
            excelApp.Calculation = XlCalculation.xlCalculationAutomatic;
            // Row heights are refit and hidden sheets re-hidden before saving, because sheets were
            // unhidden on template load only so they could be activated.
            ApplyCellsTextWrapping();
            RestoreAllSheetsHiding();
            var format = GetFileFormat();
            //sometimes xlsx files cannot be loaded if filename has reserved characters
            var safeFileName = GetSafeFileName(fileName);
            //do actual save
            try
            {
                workbook.SaveAs(safeFileName, format, Missing.Value, Missing.Value, Missing.Value, Missing.Value, XlSaveAsAccessMode.xlNoChange,
                    Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
            }
            catch (Exception ex)
            {
                throw new BomExportException("Cannot save workbook to '" + safeFileName + "'. " + ex.Message);
            }
            //need to rename and reopen if path was changed
            if (!string.Equals(safeFileName, fileName))
            {
                RenameAndOpenWorkbook(safeFileName, fileName);
            }
        }

        public string WorkbookFile { get { return workbook?.FullName; } }

        public int AddWorksheet()
        {
            // Add new sheet to the begin of the workbook
            dynamic sheet = workbook.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            // Find new sheet index
            for (int i = 0; i < workbook.Worksheets.Count; i++)
            {
                // Excel collections are 1-based, while indexes exposed here are zero-based.
                if ((dynamic)workbook.Worksheets[i + 1] == sheet)
                    return i;
            }
            return -1;
        }

        public int WorksheetCount
        {
            get { return workbook.Worksheets.Count; }
        }

        public void ActivateWorksheet(int index)
        {
            ActivateWorksheet((Worksheet) workbook.Worksheets[index + 1]);
        }

        public string WorksheetName
        {
            get { return ActiveSheet.Name; }
            set { ActiveSheet.Name = CreateSafeSheetName(value); }
        }

        public void InsertRows(int rowPosition, int rowCount)
        {
            ClearUsedRangeCache();
            // insert row(s)
            ((Range) ActiveSheet.Rows[string.Format("{0}:{1}", rowPosition + 1, rowPosition + rowCount), Missing.Value])
                .Insert(XlInsertShiftDirection.xlShiftDown, Missing.Value);
        }

        public void CopyRows(int sourceTop, int sourceBottom, int targetTop, IntRange? suggestedUsedColumnRange)
        {
            ClearUsedRangeCache();
            int minUsedColumn, maxUsedColumn;
            if (!suggestedUsedColumnRange.HasValue) {
                //create union of used rows starting from sourceTop to sourceBottom
                var rowLinks = Enumerable.Range(sourceTop, sourceBottom - sourceTop + 1).Select(row => UsedColsIn(row)).ToList();
                minUsedColumn = rowLinks.Min(range => range.Min);
                maxUsedColumn = rowLinks.Min(range => range.Max);
            } else {
                minUsedColumn = suggestedUsedColumnRange.Value.Min;
                maxUsedColumn = suggestedUsedColumnRange.Value.Max;
            }
            //resize target range and copy source to target
            try {
                // The target spans the same number of rows as the source; its right edge is
                // computed from minUsedColumn plus the column span, so for columns 2..4 it ends at
                // zero-based column 4.
                Range source = (Range) ActiveSheet.Range[ActiveSheet.Cells[sourceTop + 1, minUsedColumn + 1], ActiveSheet.Cells[sourceBottom + 1, maxUsedColumn + 1]], target = (Range) ActiveSheet.Range[ActiveSheet.Cells[targetTop + 1, minUsedColumn + 1], ActiveSheet.Cells[targetTop + 1 + sourceBottom - sourceTop, minUsedColumn + 1 + maxUsedColumn - minUsedColumn]];
                source.Copy(target);
                // copy row height
                if (!Equals(source.UseStandardHeight, true)) {
                    target.RowHeight = source.RowHeight;
                }
            } catch (Exception ex) {
                throw new BomExportException("Cannot copy range of cells. " + ex.Message);
            }
        }

        public bool TryGetCellText(int row, int col, out string validText)
        {
            validText = null;
            EnsureUsedRangeCache();
            //Excel magic starts from zero, original code from 1
            if (row < usedRangeRow.Min || row > usedRangeRow.Max ||
                col < usedRangeColumn.Min || col > usedRangeColumn.Max)
                return false;
            // The cache array is 1-based on both axes, so a zero-based sheet coordinate is shifted
            // by the used range origin plus one; e.g. used range starting at row 2 (zero-based)
            // and a request for row 5 reads index [4, *].
            var val = usedRangeCache[row - usedRangeRow.Min + 1, col - usedRangeColumn.Min + 1];
            if (val == null)
                return false;
            // Error values such as division errors are treated as having no text.
            if (excelApp.WorksheetFunction.IsError(val)) {
                return false;
            }
            validText = val.ToString();
            return validText != null;
        }

        public bool IsFormulaCell(int row, int col)
        {
            Range cell = (Range) ActiveSheet.Cells[row + 1, col + 1];
            return cell.HasFormula;
        }

        public void SetCellValue(int row, int col, object value)
        {
            ClearUsedRangeCache();
            ((Range) ActiveSheet.Cells[row + 1, col + 1]).Value2 = value;
        }

        public void WriteRange(int top, int left, object[,] values)
        {
            ClearUsedRangeCache();
            int rows = values.GetLength(0), cols = values.GetLength(1);
            if (rows == 0 || cols == 0)
                return;
            var topLeft = (Range) ActiveSheet.Cells[top + 1, left + 1];
            var bottomRight = (Range) ActiveSheet.Cells[top + rows - 1 + 1, left + cols - 1 + 1];
            // The 2D array is written in one call; its first dimension is rows and its second
            // columns.
            ActiveSheet.Range[(object) topLeft,(object) bottomRight].Value = values;
        }

        public void SetCellLink(int row, int col, string url, string text, string tip)
        {
            ClearUsedRangeCache();
            Range cell = (Range) ActiveSheet.Cells[row + 1, col + 1];
            // The display text gets a leading apostrophe so Excel keeps it as text instead of
            // interpreting it as a formula or number.
            cell.Hyperlinks.Add(cell, url, string.Empty, tip, EscapeText(text));
        }

        public IntRange UsedRows
        {
            // The range always starts at zero and ends at the row of the last used cell, even if
            // leading rows are empty.
            get { return new IntRange(0, ((Range) ActiveSheet.Cells.SpecialCells(XlCellType.xlCellTypeLastCell, Type.Missing)).Row - 1); }
        }

        public IntRange UsedColsIn(int row)
        {
            return new IntRange(0, ((Range) ActiveSheet.Cells.SpecialCells(XlCellType.xlCellTypeLastCell, Type.Missing)).Column - 1);
        }

        public string GetCellAddress(int row, int col)
        {
            Range cell = (Range) ActiveSheet.Cells[row + 1, col + 1];
            // The row and column arguments are passed as the absolute-reference flags, so any
            // non-zero index yields an absolute part of the address.
            return (string) cell.get_Address(row, col, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
        }

        public void DrawCage(CellRange rect)
        {
            if (rect.IsVoid) {
                return;
            }
            Range range = ToSheetRange(rect);
            range.BorderAround(Type.Missing, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, Type.Missing);
            range.Borders[XlBordersIndex.xlInsideHorizontal].LineStyle = XlLineStyle.xlContinuous;
            range.Borders[XlBordersIndex.xlInsideVertical].LineStyle = XlLineStyle.xlContinuous;
        }

        public void FillCells(CellRange rect)
        {
            if (rect.IsVoid) {
                return;
            }
            ClearUsedRangeCache();
            Range cell = ToSheetRange(rect);
            cell.Interior.Pattern = XlPattern.xlPatternSolid;
            // 15 is used as a palette colour index for the fill.
            cell.Interior.ColorIndex = 15;
        }

        /// <summary>
        /// Sets the width of the column in inches
        /// </summary>
        public void SetColumnWidth(int col, double widthInches)
        {
            Range range = ((Range) ActiveSheet.Columns[col + 1, Type.Missing]).EntireColumn;
            //column width units per point: range.ColumnWidth / range.Width
            dynamic currentWidthUnit = range.ColumnWidth;
            // Column width is in character units, so the ratio of ColumnWidth to Width in points
            // converts points to units.
            dynamic initialUnitPt = currentWidthUnit / (double) range.Width;
            // The result is divided by 1.1 and capped at 255, the largest column width Excel
            // accepts; e.g. 1 inch is 72 points times the unit ratio over 1.1.
            range.ColumnWidth = Math.Min(255, (widthInches * 72 * (double)initialUnitPt) / 1.1d);
        }

        public void ApplyPageSettings(IBomPageOptions settings)
        {
            // Setting up pages activates each sheet in turn, so the sheet active on entry is
            // restored at the end.
            var reservedSheet = (Worksheet) workbook.ActiveSheet;
            foreach (
                    Worksheet sheet in
                        workbook.Worksheets) {
                RemovePageBreaks(sheet);
                PageSetup ps = sheet.PageSetup;
                XlPageOrientation pageOrientation;
                switch (settings.Orientation) {
                    case Orientation.Portrait:
                        pageOrientation = XlPageOrientation.xlPortrait;
                        break;
                    case Orientation.Landscape:
                        pageOrientation = XlPageOrientation.xlLandscape;
                        break;
                    default:
                        // An unknown orientation throws before any property is set on this sheet,
                        // whereas Excel rejecting a known value is ignored.
                        throw new ArgumentOutOfRangeException("Orientation");
                }
                try {
                    ps.Orientation = pageOrientation;
                } catch (Exception) {
                    //just skip non supported option problem (some versions does not support orientation setup) 
                }
                //set paper kind
                if (!settings.PaperIndexUnknown) {
                    try {
                        ps.PaperSize = (XlPaperSize) settings.PaperIndex;
                    } catch (Exception) {
                        //Excel fails for some cases with document in printing orientation but document-oriented pager size
                        //move on as is even in the case of exception
                    }
                }
                //set margins
                try {
                    ps.CenterHorizontally = settings.CenterHorizontal;
                    ps.CenterVertically = settings.CenterVertical;
                } catch (Exception) {
                }
                int borderInPixels;
                try {
                    // Every margin starts at 0.3 inch; left and top offsets are added only when
                    // the page is not centred on that axis.
                    borderInPixels = ExportHelper.InchesToPoints(0.3);
                    ps.LeftMargin = borderInPixels;
                    ps.TopMargin = borderInPixels;
                    if (!settings.CenterHorizontal && settings.LeftOffset > 0) {
                        ps.LeftMargin += ExportHelper.MilsToPoints(settings.LeftOffset);
                    }
                    if (!settings.CenterVertical && settings.TopOffset > 0) {
                        ps.TopMargin += ExportHelper.MilsToPoints(settings.TopOffset);
                    }
                    ps.RightMargin = borderInPixels;
                    ps.BottomMargin = borderInPixels;
                    ps.HeaderMargin = 0;
                    ps.FooterMargin = 0;
                } catch (Exception) {
                }
                //set scale
                try {
                    switch (settings.PrintScaleMode) {
                        case PrintScaleMode.Percent:
                            // PrintScale is a fraction, so 1.0 gives zoom 100; the result is
                            // clamped to 10..400, the range Excel accepts.
                            int zoom = (int)(settings.PrintScale * 100);
                            zoom = Math.Max(zoom, 10);
                            zoom = Math.Min(zoom, 400);
                            ps.Zoom = zoom;
                            // FitToPages must be false for Zoom to apply; conversely, setting Zoom
                            // to false enables fit-to-pages.
                            ps.FitToPagesWide = false;
                            ps.FitToPagesTall = false;
                            break;
                        case PrintScaleMode.SpecificSize:
                            ps.Zoom = false;
                            ps.FitToPagesWide = 1;
                            ps.FitToPagesTall = 1;
                            break;
                        case PrintScaleMode.PageWidth:
                            ps.Zoom = false;
                            ps.FitToPagesWide = 1;
                            ps.FitToPagesTall = false;
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                } catch (ArgumentOutOfRangeException) {
                    throw;
                } catch (Exception) {
                    //Excel fails for some cases with document in printing orientation but document-oriented pager size
                    //move on as is even in the case of exception
                }
                //set grayscale
                bool blackAndWhite;
                switch (settings.PrintKind) {
                    case PrintKind.Color:
                        blackAndWhite = false;
                        break;
                    case PrintKind.Grayscale:
                    // Excel has only a black-and-white switch, so grayscale and monochrome both
                    // set it.
                    case PrintKind.Monochrome:
                        blackAndWhite = true;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                try {
                    ps.BlackAndWhite = blackAndWhite;
                } catch (Exception) {
                    //just skip non supported option problem (some versions does not support grayscale) 
                }
            }
            ActivateWorksheet(reservedSheet);
        }

        public void SetMarkupForNoTemplatedWorkbook()
        {
            foreach (
                    Worksheet sheet in
                        workbook.Worksheets) {
                // Only the first row is shaded; the loop stops after one iteration.
                foreach (var row in sheet.Rows) {
                    ((Range) row).Interior.Color = ColorTranslator.ToOle(Color.LightGray);
                    break;
                }
                try {
                    sheet.PageSetup.PrintTitleRows = "$1:$1";
                    // The outer loop ends after the first sheet whether or not setting print title
                    // rows succeeds.
                    break; // first worksheet only
                } catch (Exception) {
                    break; // skip for the following sheets
                }
            }
            //apply formatting for content
            foreach (var sheet in workbook.Worksheets) {
                Range used = ((Worksheet) sheet).UsedRange;
                used.WrapText = true;
                used.VerticalAlignment = Constants.xlCenter;
            }
        }

        public int GetPageCount(bool firstSheetOnly)
        {
            //detect if whole document will be printed in a single page
            var scaleMode = GetWorkbookScaleMode();
            // When the first sheet fits one page the document counts as one page, whatever the
            // other sheets hold.
            if (scaleMode == PrintScaleMode.SpecificSize) {
                return 1;
            }
            //enumerate all pages
            int pageCount = 0;
            foreach (
                    Worksheet sheet in
                        workbook.Worksheets) {
                pageCount += GetPages(sheet).Count;
                if (firstSheetOnly) {
                    break;
                }
            }
            return pageCount;
        }

        public byte[] GetPageAsMetafile(int pageIndex, out long dataSize, bool firstSheetOnly)
        {
            //handle print scaling
            var scaleMode = GetWorkbookScaleMode();
            // When the first sheet is scaled to fit one page, the whole first sheet's used range
            // is the only page.
            if (scaleMode == PrintScaleMode.SpecificSize) {
                CopyFirstSheetToClipboard();
            } else {
                CopyPageToClipboard(pageIndex, firstSheetOnly);
            }

            //If you lock source file exception will be raised forever.
            for (var retry = 5; ; ) {
                try {
                    return GetMetafileFromClipboard(out dataSize);
                } catch {
                    if (--retry >= 0) {
                        Thread.Sleep(300);
                    } else {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Closes workbook.
        /// </summary>
        public void Dispose()
        {
            CloseWorkbook();
        }

        public void ExportToPdf(string fileName, bool firstSheetOnly)
        {
            // An empty workbook gets an extra sheet before export, and every sheet is then
            // exported.
            if (IsEmpty()) {
                //add stub sheet
                AddWorksheet();
                firstSheetOnly = false;
            }
            //some formulas are not updated unless all cells re-evaluated manually
            excelApp.Calculation = XlCalculation.xlCalculationAutomatic;
            ApplyCellsTextWrapping();
            RestoreAllSheetsHiding();
            if (firstSheetOnly) {
                //exclude other sheets
                while (workbook.Worksheets.Count > 1) {
                    ((Worksheet) workbook.Worksheets[workbook.Worksheets.Count]).Delete();
                }
            }
            // delete target file if it already exists
            if (File.Exists(fileName)) {
                try {
                    File.Delete(fileName);
                } catch (Exception) {
                    throw new FileLockedCannotWriteException(fileName);
                }
            }
            // export
            ((_Workbook)workbook).ExportAsFixedFormat(XlFixedFormatType.xlTypePDF, fileName, XlFixedFormatQuality.xlQualityMinimum, true, false, Type.Missing, Type.Missing, false);
        }

        /// <summary>
        /// Test Excel data version.
        /// </summary>
        /// <returns>true if supported</returns>
        /// <seealso cref="http://stackoverflow.com/a/7484484"/>
        private static bool IsExcelVersionSupported()
        {
            try {
                // CurVer names the registered Excel version; if it is missing or unreadable, use
                // of Excel is still attempted.
                using (var excelApp = Registry.ClassesRoot.OpenSubKey(@"Excel.Application\CurVer"))
                {
                    string curVer = excelApp?.GetValue(@"") as string;
                    if (curVer == null) {
                        return true; // let's try use installed Excel
                    }

                    if (unsupportedExcelVersions.Contains(curVer)) {
                        return false;
                    }
                }
            } catch (SecurityException) {
                /* Ok, let's try to use Excel. */
            }
            return true;
        }

        private static string EscapeText(string text)
        {
            return '\'' + text;
        }

        private static string CreateSafeSheetName(string nameProposal, char replaceChar = ' ')
        {
            if (nameProposal == null)
                return "null";
            if (nameProposal.Length < 1)
                return "empty";
            // Sheet names are truncated to 31 characters and characters Excel rejects are
            // replaced.
            int nameLength = Math.Min(31, nameProposal.Length);
            var validName = new StringBuilder(nameProposal.Substring(0, nameLength));
            //has to replace bad chars with 'good' char
            for (int i = 0; i < nameLength; i++) {
                switch (validName[i]) {
                    case '\0':
                    case '\u0003':
                    case '*':
                    case '/':
                    case ':':
                    case '?':
                    case '[':
                    case '\\':
                    case ']':
                        validName[i] = replaceChar;
                        break;
                    case '\'':
                        // An apostrophe is allowed inside a name but not as its first or last
                        // character.
                        if (i == 0 || i == nameLength - 1) {
                            validName[i] = replaceChar;
                        }
                        break;
                }
            }
            return validName.ToString();
        }

        private static byte[] GetMetafileFromClipboard(out long dataSize)
        {
            if (!NativeMethods.OpenClipboard(IntPtr.Zero)) {
                throw new BomExportException($"Cannot open clipboard. Error code: {Marshal.GetLastWin32Error()}.");
            }
            try {
                //get metafile handle
                const uint CF_ENHMETAFILE = 14;
                if (!NativeMethods.IsClipboardFormatAvailable(CF_ENHMETAFILE)) {
                    throw new BomExportException("Metafile data not found in clipboard.");
                }
                IntPtr handle = NativeMethods.GetClipboardData(CF_ENHMETAFILE);
                if (handle == IntPtr.Zero) {
                    throw new BomExportException($"Cannot get clipboard data. Error code: {Marshal.GetLastWin32Error()}.");
                }
                //get required buffer size
                uint bufferSize = NativeMethods.GetEnhMetaFileBits(handle, 0, null);
                //get metafile header
                var buffer = new byte[bufferSize];
                if (NativeMethods.GetEnhMetaFileBits(handle, bufferSize, buffer) == 0) {
                    throw new BomExportException("Failed to get metafile bits.");
                }
                dataSize = bufferSize;
                return buffer;
            } finally {
                NativeMethods.CloseClipboard();
            }
        }

        private static void CopyPageToClipboard(Range dataRange)
        {
            //extend range with the title rows that are by default off-range due page breaks
            Worksheet sheet = dataRange.Worksheet;
            string titleRows;
            try {
                titleRows = sheet.PageSetup.PrintTitleRows;
            } catch {
                titleRows = null;
            }
            if (!string.IsNullOrWhiteSpace(titleRows)) {
                var rangeRows = (Range)sheet.Range[titleRows];
                int titleRangeStart = rangeRows.Row;
                int titleRangeLength = rangeRows.Rows.Count;
                // titleRangeEnd is one past the last title row, e.g. title rows $1:$2 give start
                // 1, length 2, end 3.
                int titleRangeEnd = titleRangeStart + titleRangeLength;
                //get actual title to show = title range minus data range in case of intersection
                int subrangeRowEnd = dataRange.Row - 1;
                // Title rows are prepended only when they end above the data range; if they
                // overlap the data, only the data is copied.
                if (titleRangeEnd <= subrangeRowEnd) {
                    //construct copy range
                    var lastCell = (Range)sheet.Cells[dataRange.Row + dataRange.Rows.Count - 1, dataRange.Column + dataRange.Columns.Count - 1];
                    string titleBounds = $"${titleRangeEnd}:${subrangeRowEnd}";
                    var titles = (Range)sheet.Range[titleBounds];
                    // Rows between the titles and the data are hidden so the picture shows titles
                    // directly above the page's data; they are unhidden again even if the copy
                    // fails.
                    titles.EntireRow.Hidden = true; //prevent title repetition on each page by excel
                    try {
                        //copy title rows + data
                        CopyRangeDataToClipboard(sheet.Range[(Range)sheet.Cells[titleRangeStart, dataRange.Column], lastCell]);
                    } finally {
                        titles.EntireRow.Hidden = false;
                    }
                    return;
                }
            }
            //no separate title rows to add, so just copy the data
            CopyRangeDataToClipboard(dataRange);
        }

        private static void CopyRangeDataToClipboard(Range dataRange)
        {
            dataRange.Copy(Missing.Value);
            for (var retry = 5; ; ) {
                try {
                    //Previous operation could not unlock ClipboardOwner: do this:
                    //2015-02-18 edit: Wrong handling of wrong preconditions this code may lock itself if clipboard is locked by other code
                    if (NativeMethods.GetOpenClipboardWindow() != IntPtr.Zero) {
                        if (NativeMethods.OpenClipboard(IntPtr.Zero)) {
                            NativeMethods.CloseClipboard();
                        }
                    }
                    //final copy after all
                    dataRange.CopyPicture(XlPictureAppearance.xlScreen, XlCopyPictureFormat.xlPicture);
                    break;
                } catch {
                    if (--retry >= 0) {
                        Thread.Sleep(300);
                    } else {
                        throw;
                    }
                }
            }
        }

        private void CopyPageToClipboard(int pageIndex, bool firstSheetOnly)
        {
            var pages = new List<CellRange>(); //cell coords to window
            //get page range
            foreach (
                    Worksheet sheet in
                        workbook.Worksheets) {
                var sheetPages = GetPages(sheet);
                pages.AddRange(sheetPages);
                // Page indexes run across all sheets in order, so the list is accumulated until it
                // is long enough to contain pageIndex.
                if (pages.Count <= pageIndex) {
                    if (firstSheetOnly) {
                        //page index belongs to another sheet
                        break;
                    } else {
                        //try further
                        continue;
                    }
                }
                //select corresponding page
                CellRange page = pages[pageIndex];
                CopyPageToClipboard(ToSheetRange(sheet, page));
                //clipboard filled
                return;
            }
            // Reached when pageIndex is beyond all pages, or beyond the first sheet's pages when
            // firstSheetOnly is set.
            throw new Exception($"Failed to get page with index {pageIndex}");
        }

        /// <summary>
        /// Copy only content with title of the first sheet
        /// </summary>
        private void CopyFirstSheetToClipboard()
        {
            if (workbook.Worksheets.Count < 1) {
                throw new Exception("No sheets in workbook found.");
            }
            CopyRangeDataToClipboard(((Worksheet) workbook.Worksheets[1]).UsedRange);
        }

        private PrintScaleMode? GetWorkbookScaleMode()
        {
            if (workbook.Worksheets.Count < 1) {
                return null;
            }
            var sheet = (Worksheet) workbook.Worksheets[1];
            return GetWorksheetScaleMode(sheet);
        }

        private PrintScaleMode? GetWorksheetScaleMode(Worksheet sheet)
        {
            PageSetup ps = sheet.PageSetup;
            // FitToPages properties return false when unused or a page count otherwise, so the
            // pair identifies which scale mode was set by ApplyPageSettings; other combinations
            // give null.
            if (false.Equals(ps.FitToPagesWide) && false.Equals(ps.FitToPagesTall)) {
                return PrintScaleMode.Percent;
            }
            if (1.Equals(ps.FitToPagesWide) && 1.Equals(ps.FitToPagesTall)) {
                return PrintScaleMode.SpecificSize;
            }
            if (1.Equals(ps.FitToPagesWide) && false.Equals(ps.FitToPagesTall)) {
                return PrintScaleMode.PageWidth;
            }
            return null;
        }

        private void ActivateWorksheet(Worksheet worksheet)
        {
            if (worksheet == null) {
                return;
            }
            ClearUsedRangeCache();
            worksheet.Activate();
        }

        private List<CellRange> GetPages(Worksheet sheet)
        {
            //get last used cell
            int rCnt = ((Range) sheet.Cells.SpecialCells(XlCellType.xlCellTypeLastCell, Type.Missing)).Row;
            int cCnt = ((Range) sheet.Cells.SpecialCells(XlCellType.xlCellTypeLastCell, Type.Missing)).Column;
            ((Range)sheet.Cells[rCnt + 1, cCnt + 1]).Select();
            //calculate page boundaries
            var vSegments = /*excel operates cells as range with bounds [ x1; x2[ */new List<int> {1};
            foreach (VPageBreak vb in sheet.VPageBreaks)
                vSegments.Add(vb.Location.Column);
            //handle the case when document have no page breaks
            if (vSegments.Last() < cCnt + 1) {
                vSegments.Add(cCnt + 1);
            }
            var hSegments = /*excel operates cells as range with bounds [ x1; x2[ */new List<int>(){1};
            foreach (HPageBreak hb in sheet.HPageBreaks) {
                hSegments.Add(hb.Location.Row);
            }
            if (hSegments.Last() < rCnt + 1) {
                hSegments.Add(rCnt + 1);
            }
            //map inner bounds to coords of inner page cells
            int left = vSegments.First(); int top = hSegments.First();
            vSegments.RemoveAt(0); hSegments.RemoveAt(0);
            var pages = new List<CellRange>();
            int y0 = top;
            foreach (int _y1 in hSegments) {
                // Page break locations are the first cell of the next page, so each segment end is
                // moved back by one to make the range inclusive.
                int y1 = _y1 - 1; // convert internal range to inclusive
                int x0 = left;
                foreach (int _x1 in vSegments) {
                    int x1 = _x1 - 1; // convert internal range to inclusive
                    // Segments are 1-based sheet coordinates; subtracting one produces the
                    // zero-based CellRange, e.g. a page from column 1 to break at column 5 becomes
                    // left 0, right 3.
                    var p = new CellRange(x0 - 1, y0 - 1, x1 - 1, y1 - 1);
                    pages.Add(p);
                    x0 = _x1;
                }
                y0 = _y1;
            }
            return pages;
        }

        /// <summary>
        /// Loosen all links to content from outer sources
        /// </summary>
        private void BreakExcelSourcesLinks()
        {
            //set formulas to functions to loose constraints
            Array linkSources = (Array) workbook.LinkSources(XlLinkType.xlLinkTypeExcelLinks);
            if (linkSources != null) {
                for (int i = 1; i <= linkSources.Length; i++) {
                    string oldFileName = (string) linkSources.GetValue(i);
                    workbook.BreakLink(oldFileName, XlLinkType.xlLinkTypeExcelLinks);
                }
            }
        }

        private void SetAllSheetsUnhiddenToAllowActivation()
        {
            int idx = 0;
            foreach (Worksheet sheet in ((IEnumerable)workbook.Worksheets).Cast<Worksheet>()) {
                if (sheet.Visible != XlSheetVisibility.xlSheetVisible) {
                    sheetIdxAndVisibilities[idx] = sheet.Visible;
                    sheet.Visible = XlSheetVisibility.xlSheetVisible;
                }
                ++idx;
            }
        }

        private void RestoreAllSheetsHiding()
        {
            //some templates/Excel versions allow to create workbook with hidden sheets by default
            var workbookSheetsCnt = workbook.Worksheets.Count;
            foreach (var kvp in sheetIdxAndVisibilities) {
                // Indexes that no longer exist because sheets were deleted are skipped.
                if (kvp.Key < workbookSheetsCnt) {
                    ((Worksheet)workbook.Worksheets[kvp.Key + 1]).Visible = kvp.Value;
                }
            }
            // The map is cleared so a second save does not reapply stale entries.
            sheetIdxAndVisibilities.Clear();
        }

        private void ApplyCellsTextWrapping()
        {
            foreach (Worksheet sheet in workbook.Worksheets)
                foreach (Range row in sheet.UsedRange.Rows)
                    if (!Equals(row.Hidden, true) && Equals(row.UseStandardHeight, true) && !Equals(row.WrapText, false))
                        row.AutoFit();
        }

        private void RemovePageBreaks(Worksheet worksheet)
        {
            ActivateWorksheet(worksheet);
            // Page breaks are cleared in normal view and the user's window view is restored
            // afterwards.
            XlWindowView originalView = excelApp.ActiveWindow.View;
            excelApp.ActiveWindow.View = XlWindowView.xlNormalView;
            worksheet.Cells.PageBreak = (int)XlPageBreak.xlPageBreakNone;
            excelApp.ActiveWindow.View = originalView;
        }

        private Range ToSheetRange(CellRange rect)
        {
            return ToSheetRange(ActiveSheet, rect);
        }

        /// <summary>
        /// Convert row and column range to real cell range
        /// </summary>
        /// <param name="sheet">Valid target Excel sheet (anyone assigned to the current workbook)</param>
        /// <param name="rect">Valid non-empty cell range</param>
        /// <returns>Excel.Range formed from cell rect</returns>
        private Range ToSheetRange(Worksheet sheet, CellRange rect)
        {
            if (rect.IsVoid) {
                throw new ArgumentException("rect must not be Void");
            }
            var p1 = sheet.Cells[rect.Top + 1, rect.Left + 1];
            var p2 = sheet.Cells[rect.Bottom + 1, rect.Right + 1];
            return sheet.Range[p1, p2];
        }

        /// <summary>
        /// Gets the most suitable output file format.
        /// </summary>
        /// <returns>Excel file format</returns>
        /// <exception cref="InvalidOperationException">No format can be applied, the target file format is not assigned</exception>
        private XlFileFormat GetFileFormat()
        {
            switch (targetFileFormat) {
                case ExcelFileFormat.Xls:
                    return XlFileFormat.xlExcel8;
                case ExcelFileFormat.Xlsx:
                    return XlFileFormat.xlOpenXMLWorkbook;
                case ExcelFileFormat.Xlsm:
                    return XlFileFormat.xlOpenXMLWorkbookMacroEnabled;
            }
            throw new InvalidOperationException("targetFileFormat is not assigned.");
        }

        /// <summary>
        /// Determines whether target Excel document don't have content.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if sheet is empty; otherwise, <c>false</c>.
        /// </returns>
        private bool IsEmpty()
        {
            // A workbook counts as empty when it has one sheet whose last used cell is A1 and that
            // cell has no readable text.
            if (WorksheetCount == 1) {
                if (UsedRows.Count == 1) {
                    if (UsedColsIn(1).Count == 1) {
                        string firstCell;
                        return !TryGetCellText(0, 0, out firstCell);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Test whether the file name has any reserved character.
        /// </summary>
        /// <param name="fileName">File name</param>
        /// <returns><c>true</c> if fileName has reserved characters; otherwise, <c>false</c>.</returns>
        private bool HasReservedCharacters(string fileName)
        {
            return fileName.Contains(@"[") || fileName.Contains(@"]");
        }

        /// <summary>
        /// Gets file path with no reserved characters.
        /// </summary>
        /// <param name="filePath">The exact file path.</param>
        /// <returns>Possible alternative file path.</returns>
        private string GetSafeFileName(string filePath)
        {
            // Both the given path and its full form are checked against the 218-character limit.
            if (HasReservedCharacters(filePath) || filePath.Length > 218 || Path.GetFullPath(filePath).Length> 218) {
                var temporaryFileIn = Path.GetTempFileName();
                // Temporary names are regenerated until none contains a bracket.
                while (HasReservedCharacters(temporaryFileIn)) {
                    temporaryFileIn = Path.GetTempFileName();
                }
                return Path.ChangeExtension(temporaryFileIn, Path.GetExtension(filePath));
            } else {
                return filePath;
            }
        }

        private void RenameAndOpenWorkbook(string oldFileName, string newFileName)
        {
            // The workbook is closed, keeping the Excel application running, before the file is moved.
            workbook.Close(false, Type.Missing, Type.Missing);

            try {
                if (File.Exists(newFileName)) {
                    File.Delete(newFileName);
                }
                File.Move(oldFileName, newFileName);
            } catch (Exception ex) {
                throw new BomExportException("Cannot rename workbook from '" + oldFileName + "' to '" + newFileName + "'. " + ex.Message);
            }
            try {
                workbook = excelApp.Workbooks.Open(newFileName);
            } catch (Exception ex) {
                throw new BomExportException("Cannot open workbook from '" + newFileName + "'. " + ex.Message);
            }
        }

        private void EnsureUsedRangeCache()
        {
            // The cache is rebuilt lazily from the active sheet; every mutating call and every
            // sheet activation clears it, so reads after a write never see stale values.
            if (usedRangeCache == null || usedRangeCache.Length == 0) {
                Range used = ActiveSheet.UsedRange;

                usedRangeRow = new IntRange(used.Row - 1, used.Row - 1 + used.Rows.Count - 1);
                usedRangeColumn = new IntRange(used.Column - 1, used.Column - 1 + used.Columns.Count - 1);
                //Here all COM communications are compressed to single call of COM method: performance is important!
                if (used.Count > 1) {
                    usedRangeCache = (object[,])used.get_Value(XlRangeValueDataType.xlRangeValueDefault);
                } else {
                    //degenerated case when library do not do conversion
                    usedRangeCache = new object[2, 2]; //first [0, *] and [*, 0] never requested - they should be void
                    usedRangeCache[1, 1] = used.get_Value(XlRangeValueDataType.xlRangeValueDefault);
                }
            }
        }

        private void ClearUsedRangeCache()
        {
            if (usedRangeCache != null && usedRangeCache.Length > 0) {
                usedRangeCache = null;
            }
        }

        /// <summary>
        /// Errors while closing or quitting are swallowed so that Dispose never throws.
        /// </summary>
        private void CloseWorkbook()
        {
            try {
                //variant with discarding debug info does not work as WB leaks
                workbook?.Close(false, Type.Missing, Type.Missing);
                excelApp.Quit();
            } catch {
                //I fully overcome to not raise errors at disposal
            }
        }
    }
}
