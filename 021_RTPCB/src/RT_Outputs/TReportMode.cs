/*
 * Report output formats, numbered 0 through 6 in declaration order.
 */
namespace RT_Outputs
{
  public enum TReportMode
  {
    eReportMode_CSV,
    eReportMode_TabText,
    eReportMode_Excel,
    eReportMode_HTML,
    eReportMode_XML,
    eReportMode_ExcelAutomation,
    eReportMode_PDF,
  }
}
