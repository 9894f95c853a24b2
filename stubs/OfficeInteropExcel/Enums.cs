// Stand-in for the Microsoft Excel interop assembly: the enumerations the callers name.
namespace Microsoft.Office.Interop.Excel
{
    public enum Constants { xlCenter }
    public enum XlSheetVisibility { xlSheetVisible, xlSheetHidden, xlSheetVeryHidden }
    public enum XlCalculation { xlCalculationAutomatic, xlCalculationManual, xlCalculationSemiautomatic }
    public enum XlSaveAsAccessMode { xlNoChange, xlShared, xlExclusive }
    public enum XlInsertShiftDirection { xlShiftDown, xlShiftToRight }
    public enum XlCellType { xlCellTypeLastCell }
    public enum XlReferenceStyle { xlA1, xlR1C1 }
    public enum XlBorderWeight { xlHairline, xlThin, xlMedium, xlThick }
    public enum XlColorIndex { xlColorIndexAutomatic, xlColorIndexNone }
    public enum XlBordersIndex { xlInsideHorizontal, xlInsideVertical }
    public enum XlLineStyle { xlContinuous, xlLineStyleNone }
    public enum XlPattern { xlPatternSolid, xlPatternNone }
    public enum XlPageOrientation { xlPortrait, xlLandscape }
    public enum XlPaperSize { xlPaperLetter = 1 }
    public enum XlFixedFormatType { xlTypePDF, xlTypeXPS }
    public enum XlFixedFormatQuality { xlQualityStandard, xlQualityMinimum }
    public enum XlPictureAppearance { xlScreen, xlPrinter }
    public enum XlCopyPictureFormat { xlPicture, xlBitmap }
    public enum XlLinkType { xlLinkTypeExcelLinks, xlLinkTypeOLELinks }
    public enum XlWindowView { xlNormalView, xlPageBreakPreview, xlPageLayoutView }
    public enum XlPageBreak { xlPageBreakNone, xlPageBreakManual, xlPageBreakAutomatic }
    public enum XlFileFormat { xlExcel8, xlOpenXMLWorkbook, xlOpenXMLWorkbookMacroEnabled }
    public enum XlRangeValueDataType { xlRangeValueDefault }
}
