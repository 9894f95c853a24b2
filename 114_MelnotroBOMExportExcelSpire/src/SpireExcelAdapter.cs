/*
 * Adapts a Spire.Xls Workbook to the spreadsheet contract used by the BOM export. A workbook must
 * first be created, created from a template or opened. Cell, row and naming calls then act on
 * whichever sheet is active, and they translate the contract's zero-based row and column indexes
 * into Spire's one-based ones. Saving and PDF export delete any existing target file, recalculate
 * formulas and write the requested format. Page preview reads the first sheet's page setup back as
 * a scale mode, then renders either that whole sheet or one split page as an EMF image.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using Spire.Xls;
using Spire.Xls.Core;
using Spire.Xls.Core.Spreadsheet;

namespace Melnotro.BOM.Export.Excel.Spire
{
	public class SpireExcelAdapter : Contracts.Spreadsheets.IExcel
	{
		/// <summary>
		/// Set only by CreateWorkbook and read by SaveWorkbook to pick the output version;
		/// OpenWorkbook leaves it unchanged.
		/// </summary>
		private Contracts.Spreadsheets.ExcelFileFormat fileFormat;
		/// <summary>
		/// Null until a Create or Open call; GetPageCount and GetPageAsMetafile check for null,
		/// while the other members dereference it directly.
		/// </summary>
		private Workbook workbook;

		/// <summary>
		/// Every cell-level member works through this property, so ActivateWorksheet decides which
		/// sheet those members change.
		/// </summary>
		private Worksheet ActiveSheet => workbook.ActiveSheet;

		public void Dispose() => workbook?.Dispose();

		public void CreateWorkbook(Contracts.Spreadsheets.ExcelFileFormat fileFormat)
		{
			this.fileFormat = fileFormat;
			workbook = new Workbook();
		}
		public void CreateWorkbookTemplated(string templateFileName, Contracts.Spreadsheets.ExcelFileFormat fileFormat)
		{
			// The workbook is created first so the template has something to load into, and the
			// format still governs SaveWorkbook.
			CreateWorkbook(fileFormat);
			workbook.LoadTemplateFromFile(templateFileName);
		}
		public void OpenWorkbook(string fileName)
		{
			workbook = new Workbook();
			workbook.LoadFromFile(fileName);
		}
		public void SaveWorkbook(string fileName)
		{
			// An existing file is removed first; if deletion fails, for example because another
			// process holds the file open, the error surfaces as FileLockedCannotWriteException
			// rather than the raw IO error.
			if (File.Exists(fileName))
			{
				try
				{
					File.Delete(fileName);
				}
				catch
				{
					throw new FileLockedCannotWriteException(fileName);
				}
			}

			// Recalculating before writing makes the stored formula results match the current cell
			// values.
			workbook.CalculateAllValue();
			ApplyCellsTextWrapping();

			// Xls85 and Xls97 both produce the same 97-2003 binary output.
			switch (fileFormat)
			{
				case Contracts.Spreadsheets.ExcelFileFormat.Xlsx:
					workbook.SaveToFile(fileName, ExcelVersion.Version2013);
					break;
				case Contracts.Spreadsheets.ExcelFileFormat.Xls85:
				case Contracts.Spreadsheets.ExcelFileFormat.Xls97:
					workbook.SaveToFile(fileName, ExcelVersion.Version97to2003);
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(fileFormat), fileFormat, null);
			}
		}

		public string WorkbookFile => workbook?.FileName;

		/// <summary>
		/// Returns the zero-based position of the new sheet in the collection, which is the same
		/// index ActivateWorksheet takes.
		/// </summary>
		public int AddWorksheet()
		{
			var sheet = workbook.Worksheets.Add();
			return workbook.Worksheets.IndexOf(sheet);
		}
		public int WorksheetCount => workbook.Worksheets.Count;
		public void ActivateWorksheet(int index)
		{
			workbook.Worksheets[index].Activate();
		}
		/// <summary>
		/// The setter passes names through CreateSafeSheetName, so the stored name can differ from
		/// the one assigned.
		/// </summary>
		public string WorksheetName { get => ActiveSheet.Name; set => ActiveSheet.Name = CreateSafeSheetName(value); }

		public void InsertRows(int rowPosition, int rowCount)
		{
			// Spire rows are one-based, so zero-based rowPosition 4 becomes Spire row 5; the new
			// rows take that place and are formatted like the row above.
			ActiveSheet.InsertRow(rowPosition + 1, rowCount, InsertOptionsType.FormatAsBefore);
		}
		public void CopyRows(int sourceTop, int sourceBottom, int targetTop, Contracts.Spreadsheets.IntRange? suggestedUsedColumnRange)
		{
			int leftIndex;
			int rightIndex;
			// Without a suggested range, the column bounds come from UsedColsIn for each source
			// row.
			if (!suggestedUsedColumnRange.HasValue)
			{
				var columnRanges = Enumerable.Range(sourceTop, sourceBottom - sourceTop + 1).Select(row => UsedColsIn(row)).ToList();
				leftIndex = columnRanges.Min(range => range.Min);
				rightIndex = columnRanges.Min(range => range.Max);
			}
			else
			{
				leftIndex = suggestedUsedColumnRange.Value.Min;
				rightIndex = suggestedUsedColumnRange.Value.Max;
			}

			// The source block spans the chosen columns over the source rows. The target is
			// anchored on targetTop at the same left column, so values, styles and merged cells
			// keep their horizontal position.
			var sourceRange = ActiveSheet.Range[sourceTop + 1, leftIndex + 1, sourceBottom + 1, rightIndex + 1];
			var targetRange = ActiveSheet.Range[targetTop + 1, leftIndex + 1];
			ActiveSheet.Copy(sourceRange, targetRange, isCopyValues: true, isCopyStyle: true, isCopyMergeCells: true);

			// Only the first source row's height is copied, and it is applied to every target row;
			// a height of zero or less leaves the target heights untouched.
			if (sourceRange.Rows.Length == 0) return;
			var sourceRowHeight = sourceRange.Rows.First().RowHeight;
			if (sourceRowHeight <= 0) return;
			var rowsCount = sourceBottom - sourceTop + 1;
			for (int i = 0; i < rowsCount; i++)
				ActiveSheet.Rows[targetTop + i].RowHeight = sourceRowHeight;
		}

		public bool TryGetCellText(int row, int col, out string validText)
		{
			// A cell holding an error returns false with null text; otherwise Value2 is turned
			// into a string, and an empty cell (null Value2) also returns false.
			var range = ActiveSheet.Range[row + 1, col + 1];
			validText = null;
			if (range.HasError) return false;
			validText = range.Value2?.ToString();
			return validText != null;
		}
		public bool IsFormulaCell(int row, int col) => ActiveSheet.Range[row + 1, col + 1].HasFormula;
		public void SetCellValue(int row, int col, object value)
		{
			ActiveSheet.Range[row + 1, col + 1].Value2 = value;
		}
		public void SetCellLink(int row, int col, string url, string text, string tip)
		{
			var range = ActiveSheet.Range[row + 1, col + 1];
			// The hyperlink is attached to the single cell, which shows text and opens url; tip is
			// the hover text.
			var link = ActiveSheet.HyperLinks.Add(range);
			link.Type = HyperLinkType.Url;
			link.TextToDisplay = text;
			link.Address = url;
			link.ScreenTip = tip;
		}

		public void WriteRange(int top, int left, object[,] values)
		{
			// Values must have same dimensions as Worksheet.InsertArray requires.
			var values2 = new object[values.GetLength(0), values.GetLength(1)];
			// Copying into a new array keeps the caller's array free of the empty-string
			// substitutions below; Array.Copy walks both rectangular arrays in the same row-major
			// order, so every cell keeps its position.
			Array.Copy(values, 0, values2, 0, values.Length);

			// Unfortunately Worksheet.InsertArray does not accept array items with null as values;
			// that's why we have to set them beforehand to empty string.
			for (var i = 0; i < values2.GetLength(0); i++)
				for (var j = 0; j < values2.GetLength(1); j++)
					if (values2[i, j] == null)
						values2[i, j] = "";

			ActiveSheet.InsertArray(values2, top + 1, left + 1);
		}
		/// <summary>
		/// LastRow is Spire's one-based last used row, so a LastRow of 10 gives the zero-based
		/// range 0..9.
		/// </summary>
		public Contracts.Spreadsheets.IntRange UsedRows => new Contracts.Spreadsheets.IntRange(0, ActiveSheet.LastRow - 1);
		/// <summary>
		/// LastColumn is one-based as well, so a last used column of 6 gives 0..5.
		/// </summary>
		public Contracts.Spreadsheets.IntRange UsedColsIn(int row) => new Contracts.Spreadsheets.IntRange(0, ActiveSheet.LastColumn - 1);

		public string GetCellAddress(int row, int col) => ActiveSheet.Range[row + 1, col + 1].RangeAddressLocal;
		public void DrawCage(Contracts.Spreadsheets.CellRange rect)
		{
			if (rect.IsVoid) return;

			var range = ActiveSheet.Range[rect.Top + 1, rect.Left + 1, rect.Bottom + 1, rect.Right + 1];
			// A single cell has no inner edges, so inside borders are drawn only when the block is
			// wider or taller than one cell; the outer frame is drawn in every case.
			if (rect.Height != 1 || rect.Width != 1)
				range.BorderInside(LineStyleType.Thin);
			range.BorderAround(LineStyleType.Thin);
		}
		public void FillCells(Contracts.Spreadsheets.CellRange rect)
		{
			if (rect.IsVoid) return;
			ActiveSheet.Range[rect.Top + 1, rect.Left + 1, rect.Bottom + 1, rect.Right + 1].Style.Color = Color.Silver;
		}

		public void SetColumnWidth(int col, double widthInches)
		{
			// Inches are converted to Spire's character-based column width at 13 characters per
			// inch plus 10 percent: 2 inches gives 26 characters and a width of 28.6.
			const double defaultCharPx = 13d;
			var widthInChars = widthInches * defaultCharPx;
			ActiveSheet.SetColumnWidth(col + 1, widthInChars * 1.1);
		}

		public void ApplyPageSettings(IBomPageOptions settings)
		{
			// Every sheet gets the same settings, and existing manual page breaks are cleared so
			// that the scaling chosen below decides the pagination.
			foreach (var item in workbook.Worksheets)
			{
				var sheet = item.PageSetup;

				if (item is Worksheet worksheet)
				{
					worksheet.VPageBreaks.Clear();
					worksheet.HPageBreaks.Clear();
				}

				switch (settings.Orientation)
				{
					case Orientation.Landscape:
						sheet.Orientation = PageOrientationType.Landscape;
						break;
					case Orientation.Portrait:
						sheet.Orientation = PageOrientationType.Portrait;
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}

				// PaperIndex is cast straight to Spire's paper-size enum, so the two numberings
				// must match; when the index is unknown, the sheet keeps its current paper size.
				if (!settings.PaperIndexUnknown)
					sheet.PaperSize = (PaperSizeType)settings.PaperIndex;

				sheet.CenterHorizontally = settings.CenterHorizontal;
				sheet.CenterVertically = settings.CenterVertical;

				// All margins start at 0.3 inch. A positive left or top offset is added only on an
				// axis that is not centered, because centering on that axis ignores the offset.
				// Header and footer margins are set to zero.
				const double minMargin = 0.3d;
				sheet.LeftMargin = minMargin;
				sheet.TopMargin = minMargin;
				if (!settings.CenterHorizontal && settings.LeftOffset > 0)
					sheet.LeftMargin += ExportHelper.MilsToInches(settings.LeftOffset);
				if (!settings.CenterVertical && settings.TopOffset > 0)
					sheet.TopMargin += ExportHelper.MilsToInches(settings.TopOffset);
				sheet.RightMargin = minMargin;
				sheet.BottomMargin = minMargin;
				sheet.HeaderMarginInch = 0;
				sheet.FooterMarginInch = 0;

				switch (settings.PrintScaleMode)
				{
					case PrintScaleMode.Custom:
						// PrintScale is a fraction: 1.5 gives 150 percent, and 0.05 gives 5, which
						// is raised to the floor of 10. The cast truncates, so 0.999 gives 99. The
						// fit counts are zeroed so that the zoom alone applies.
						var zoom = (int)(settings.PrintScale*100);
						zoom = Math.Max(zoom, 10);
						zoom = Math.Min(zoom, 400);
						sheet.Zoom = zoom;
						sheet.FitToPagesWide = 0;
						sheet.FitToPagesTall = 0;
						sheet.IsFitToPage = false;
						sheet.Order = OrderType.OverThenDown;
						break;
					case PrintScaleMode.FitToPage:
						// One page in both directions; GetWorksheetScaleMode recognises exactly
						// this 1x1 setup as FitToPage.
						sheet.FitToPagesWide = 1;
						sheet.FitToPagesTall = 1;
						sheet.IsFitToPage = true;
						break;
					case PrintScaleMode.FitToWidth:
						sheet.FitToPagesWide = 1;
						// FitToPagesTall 0 leaves the height unbounded, so the columns fit one
						// page width and the rows flow onto further pages.
						sheet.FitToPagesTall = 0;
						sheet.IsFitToPage = true;
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}

				switch (settings.PrintKind)
				{
					case PrintKind.Color:
						sheet.BlackAndWhite = false;
						break;
					// ColorReproduce prints in black and white, the same as BlackAndWhite.
					case PrintKind.ColorReproduce:
					case PrintKind.BlackAndWhite:
						sheet.BlackAndWhite = true;
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
		}
		public void SetMarkupForNoTemplatedWorkbook()
		{
			// Only the first sheet is changed here: its first row gets a light gray fill and is
			// repeated at the top of every printed page. Both loops stop after their first item.
			foreach (var sheet in workbook.Worksheets)
			{
				foreach (var row in sheet.Rows)
				{
					row.Style.Color = Color.LightGray;
					break;
				}
				sheet.PageSetup.PrintTitleRows = $"$1:$1";
				break;
			}

			foreach (var sheet in workbook.Worksheets)
			{
				// AllocatedRange covers the used cells; blank sheets are skipped.
				var usedRange = sheet.AllocatedRange;
				if (usedRange.IsBlank) continue;

				// Apply auto-wrap text to all cells with content
				// to be sure that on the page all of the cells would be visible.
				usedRange.Style.WrapText = true;
				usedRange.VerticalAlignment = VerticalAlignType.Center;
			}
		}

		public int GetPageCount(bool firstSheetOnly)
		{
			if (workbook == null) return 0;

			var scaleMode = this.GetWorkbookScaleMode();
			// FitToPage renders the whole first sheet as one image, matching GetPageAsMetafile, so
			// the count is 1 whatever firstSheetOnly says.
			if (scaleMode == PrintScaleMode.FitToPage) return 1;

			// GetSplitPageInfo yields one page collection per sheet. The counts are summed across
			// sheets, or only the first sheet's count is taken when firstSheetOnly is set; an
			// unrecognised scale mode also counts split pages.
			var splitPagesInfo = workbook.GetSplitPageInfo();
			var pageCount = 0;
			foreach (var item in splitPagesInfo)
			{
				pageCount += item.Count;
				if (firstSheetOnly) break;
			}
			
			return pageCount;
		}
		public byte[] GetPageAsMetafile(int pageIndex, out long dataSize, bool firstSheetOnly)
		{
			dataSize = 0;
			if (workbook == null) return null;

			var scaleMode = this.GetWorkbookScaleMode();
			if (scaleMode == PrintScaleMode.FitToPage) // Whole Sheet At Once
				return this.GetFirstSheetAsMetafile(out dataSize);

			// Split to pages (FitToWidth / Custom)
			return this.GetPageDataAsMetafile(pageIndex, out dataSize, firstSheetOnly);
		}

		public void ExportToPdf(string fileName, bool firstSheetOnly)
		{
			if (File.Exists(fileName))
			{
				try
				{
					File.Delete(fileName);
				}
				catch
				{
					throw new FileLockedCannotWriteException(fileName);
				}
			}

			// Trailing sheets are removed from the loaded workbook itself, so afterwards the
			// adapter holds only the first sheet, and a later save writes only that sheet.
			while (firstSheetOnly && workbook.Worksheets.Count > 1)
			{
				workbook.Worksheets.RemoveAt(workbook.Worksheets.Count - 1);
			}

			workbook.CalculateAllValue();

			ApplyCellsTextWrapping();
			// Every hair border on every sheet becomes thin before PDF rendering.
			ConvertBorderLineStyle(LineStyleType.Hair,LineStyleType.Thin);
			workbook.SaveToFile(fileName, global::Spire.Xls.FileFormat.PDF);
		}

		private static string CreateSafeSheetName(string nameProposal, char replaceChar = ' ')
		{
			// Null and empty input get fixed placeholder names instead of throwing.
			if (nameProposal == null) return "null";

			if (nameProposal.Length < 1) return "empty";

			// Name is limited to 31 chars
			var safeLength = Math.Min(31, nameProposal.Length);
			// The name is truncated before the scan, so for a long name "at the end" means
			// position 30. For example, "A:B/C" becomes "A B C" and "'Parts'" becomes " Parts ".
			var sb = new StringBuilder(nameProposal.Substring(0, safeLength));
			for (var i = 0; i <= safeLength - 1; i++)
			{
				switch (sb[i])
				{
					case '\0': // The characters "\0" (binary zero; char 0) may not appear anywhere in the worksheet name.
					case '\u0003': // The characters "\u0003" (end of text; ASCII 3) may not appear anywhere in the worksheet name. This character is typically added at the end of a worksheet to indicate that the worksheet is a macro sheet.
					case ':': // The characters ":" (colon; char 58) may not appear anywhere in the worksheet name.
					case '\\': // The characters "\" (backslash; char 92) may not appear anywhere in the worksheet name.
					case '/': // The characters "/" (forward slash; char 47) may not appear anywhere in the worksheet name.
					case '?': // The characters "?" (question mark; char 63) may not appear anywhere in the worksheet name.
					case '*': // The characters "*" (asterisk; char 42) may not appear anywhere in the worksheet name.
					case '[':
					case ']': // The characters "[ ] " (opening and closing square bracket; chars 91 and 93) may not appear anywhere in the worksheet name.
						sb[i] = replaceChar;
						break;
					case '\'': // The characters "'" (single quote; char 39) may not appear at the beginning or at the end of the worksheet name.
						if (i == 0 || i == safeLength-1) sb[i] = replaceChar;
						break;
				}
			}
			return sb.ToString();
		}

		private byte[] GetPageDataAsMetafile(int pageIndex, out long dataSize, bool firstSheetOnly)
		{
			dataSize = 0;

			// pageIndexInSheet is never reset between sheets, so pageIndex counts across sheets:
			// with 3 pages on sheet 0, pageIndex 4 selects the second page of sheet 1. The sheet
			// lookup relies on GetSplitPageInfo listing sheets in workbook order.
			var sheetIndex = 0;
			var pageIndexInSheet = 0;
			foreach (var pagesAndRowsCols in workbook.GetSplitPageInfo())
			{
				var sheet = workbook.Worksheets[sheetIndex++];
				foreach (var pagesAndRowsCol in pagesAndRowsCols)
					if (pageIndexInSheet++ == pageIndex)
					{
						var pageColRow = pagesAndRowsCol.Value;
						return GetRangeDataAsMetafile(sheet, pageColRow, out dataSize);
					}
				if (firstSheetOnly) break;
			}
			// An index beyond the counted pages returns null with a dataSize of 0.
			return null;
		}
		private byte[] GetFirstSheetAsMetafile(out long dataSize)
		{
			// A workbook without sheets throws here; otherwise the first sheet's allocated range
			// is rendered as one page.
			if (workbook.Worksheets.Count < 1)
				throw new Exception("No sheets in workbook found.");
			var sheet = workbook.Worksheets[0];
			var range = sheet.AllocatedRange;
			var pageRange = range.ToPageColRow();
			return GetRangeDataAsMetafile(sheet, pageRange, out dataSize);
		}
		private byte[] GetRangeDataAsMetafile(Worksheet sheet, PageColRow pageRange, out long dataSize)
		{
			using (var stream = new MemoryStream())
			{
				sheet.ToEMFStream(stream, pageRange.StartRow, pageRange.StartCol, pageRange.EndRow, pageRange.EndCol);
				dataSize = stream.Length;
				// GetBuffer returns the stream's backing array, which can be longer than the EMF
				// data, so callers must read only dataSize bytes.
				return stream.GetBuffer();
			}
		}

		private PrintScaleMode? GetWorkbookScaleMode()
		{
			// With no sheets the mode is null, which both page methods treat as split pages.
			if (workbook.Worksheets.Count < 1) return null;
			var sheet = workbook.Worksheets[0];
			return GetWorksheetScaleMode(sheet);
		}
		private PrintScaleMode? GetWorksheetScaleMode(Worksheet sheet)
		{
			var setup = sheet.PageSetup;
			// Reverses ApplyPageSettings: fitting turned off means Custom zoom, 1x1 means
			// FitToPage, and 1 wide by unbounded tall means FitToWidth; any other setup is
			// unsupported and yields null.
			if (!setup.IsFitToPage) return PrintScaleMode.Custom;
			if (setup.FitToPagesWide == 1 && setup.FitToPagesTall == 1) return PrintScaleMode.FitToPage;
			if (setup.FitToPagesWide == 1 && setup.FitToPagesTall == 0) return PrintScaleMode.FitToWidth;
			return null; // not supported (e.g. pages 2x2)
		}

		private void BreakExcelSourcesLinks()
		{
            foreach (Worksheet sheet in workbook.Worksheets)
            {
                foreach (IXLSRange range in sheet.Cells)
                {
                    if (range.HasExternalFormula)
                    {
                        if (range is XlsRange r)
                        {
                            var formulaValue = r.FormulaValue;
                            range.Clear(ExcelClearOptions.ClearContent);
                            range.Value2 = formulaValue;
                        }
                    }
                }
            }
        }

		private void ApplyCellsTextWrapping()
		{
		}
		private void ConvertBorderLineStyle(LineStyleType fromStyle, LineStyleType toStyle)
		{
			// Every border of every cell on every sheet whose style equals fromStyle is changed in
			// place.
			foreach (Worksheet sheet in workbook.Worksheets)
			{
				foreach (var rangeRow in sheet.Cells)
				foreach (var cellBorder in rangeRow.Borders.Cast<global::Spire.Xls.Core.IBorder>())
					if (cellBorder.LineStyle == fromStyle) cellBorder.LineStyle = toStyle;
			}
		}
	}
}
