// Stand-in for the Microsoft Excel interop assembly: the COM contracts the callers use.
using System.Collections;

namespace Microsoft.Office.Interop.Excel
{
    public interface Application
    {
        bool DisplayAlerts { get; set; }
        ErrorCheckingOptions ErrorCheckingOptions { get; }
        XlCalculation Calculation { get; set; }
        WorksheetFunction WorksheetFunction { get; }
        Window ActiveWindow { get; }
        Workbooks Workbooks { get; }
        void Quit();
    }

    public interface ErrorCheckingOptions
    {
        bool BackgroundChecking { get; set; }
    }

    public interface WorksheetFunction
    {
        bool IsError(object value);
    }

    public interface Window
    {
        XlWindowView View { get; set; }
    }

    public interface Workbooks
    {
        Workbook Add(object template = null);
        Workbook Open(string fileName, object updateLinks = null, object readOnly = null, object format = null,
            object password = null, object writeResPassword = null, object ignoreReadOnlyRecommended = null,
            object origin = null, object delimiter = null, object editable = null, object notify = null,
            object converter = null, object addToMru = null, object local = null, object corruptLoad = null);
    }

    public interface _Workbook
    {
        string FullName { get; }
        object ActiveSheet { get; }
        Sheets Worksheets { get; }
        void SaveAs(object fileName, object fileFormat, object password, object writeResPassword,
            object readOnlyRecommended, object createBackup, XlSaveAsAccessMode accessMode, object conflictResolution,
            object addToMru, object textCodepage, object textVisualLayout, object local);
        object LinkSources(object type);
        void BreakLink(string name, XlLinkType type);
        void Close(object saveChanges, object fileName, object routeWorkbook);
        void ExportAsFixedFormat(XlFixedFormatType type, object fileName, object quality, object includeDocProperties,
            object ignorePrintAreas, object from, object to, object openAfterPublish);
    }

    public interface Workbook : _Workbook
    {
    }

    public interface Sheets : IEnumerable
    {
        int Count { get; }
        object this[object index] { get; }
        object Add(object before, object after, object count, object type);
    }

    public interface Worksheet
    {
        string Name { get; set; }
        XlSheetVisibility Visible { get; set; }
        Range Cells { get; }
        Range Rows { get; }
        Range Columns { get; }
        Range Range { get; }
        Range UsedRange { get; }
        PageSetup PageSetup { get; }
        VPageBreaks VPageBreaks { get; }
        HPageBreaks HPageBreaks { get; }
        void Activate();
        void Delete();
    }

    public interface Range : IEnumerable
    {
        /// <summary>A cell by row and column, or the span between two cells or an address.</summary>
        Range this[object cell1, object cell2 = null] { get; }
        Worksheet Worksheet { get; }
        int Row { get; }
        int Column { get; }
        int Count { get; }
        Range Rows { get; }
        Range Columns { get; }
        Range EntireRow { get; }
        Range EntireColumn { get; }
        object Value { get; set; }
        object Value2 { get; set; }
        bool HasFormula { get; }
        object Hidden { get; set; }
        object WrapText { get; set; }
        object UseStandardHeight { get; }
        object RowHeight { get; set; }
        object ColumnWidth { get; set; }
        object Width { get; }
        object VerticalAlignment { get; set; }
        object PageBreak { get; set; }
        Interior Interior { get; }
        Borders Borders { get; }
        Hyperlinks Hyperlinks { get; }
        object get_Value(object rangeValueDataType);
        object get_Address(object rowAbsolute, object columnAbsolute, XlReferenceStyle referenceStyle, object external, object relativeTo);
        Range SpecialCells(XlCellType type, object value);
        object Insert(object shift, object copyOrigin);
        object Copy(object destination = null);
        object CopyPicture(XlPictureAppearance appearance, XlCopyPictureFormat format);
        object Select();
        object AutoFit();
        object BorderAround(object lineStyle, XlBorderWeight weight, XlColorIndex colorIndex, object color);
    }

    public interface Interior
    {
        object Pattern { get; set; }
        object ColorIndex { get; set; }
        object Color { get; set; }
    }

    public interface Borders
    {
        Border this[XlBordersIndex index] { get; }
    }

    public interface Border
    {
        object LineStyle { get; set; }
    }

    public interface Hyperlinks
    {
        object Add(object anchor, string address, object subAddress, object screenTip, object textToDisplay);
    }

    public interface PageSetup
    {
        XlPageOrientation Orientation { get; set; }
        XlPaperSize PaperSize { get; set; }
        bool CenterHorizontally { get; set; }
        bool CenterVertically { get; set; }
        double LeftMargin { get; set; }
        double TopMargin { get; set; }
        double RightMargin { get; set; }
        double BottomMargin { get; set; }
        double HeaderMargin { get; set; }
        double FooterMargin { get; set; }
        object Zoom { get; set; }
        object FitToPagesWide { get; set; }
        object FitToPagesTall { get; set; }
        bool BlackAndWhite { get; set; }
        string PrintTitleRows { get; set; }
    }

    public interface VPageBreaks : IEnumerable
    {
    }

    public interface HPageBreaks : IEnumerable
    {
    }

    public interface VPageBreak
    {
        Range Location { get; }
    }

    public interface HPageBreak
    {
        Range Location { get; }
    }
}
