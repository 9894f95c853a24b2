// Stand-in for Spire.XLS: the enumerations the callers name.
namespace Spire.Xls
{
    public enum ExcelVersion { Version97to2003, Version2007, Version2010, Version2013, Version2016 }
    public enum FileFormat { Version97to2003, Version2007, Version2010, Version2013, Version2016, CSV, PDF }
    public enum InsertOptionsType { FormatDefault, FormatAsBefore, FormatAsAfter }
    public enum HyperLinkType { None, Url, File, Unc, Workbook }
    public enum LineStyleType { None, Thin, Medium, Dashed, Dotted, Thick, Double, Hair }
    public enum PageOrientationType { Portrait, Landscape }
    public enum PaperSizeType { PaperLetter = 1, PaperLegal = 5, PaperA3 = 8, PaperA4 = 9 }
    public enum OrderType { DownThenOver, OverThenDown }
    public enum VerticalAlignType { Top, Center, Bottom }
    public enum ExcelClearOptions { ClearAll, ClearContent, ClearFormat }
}
