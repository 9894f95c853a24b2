/*
 * What to print, from all documents down to a screen region, valued 0 to 3.
 */
namespace RT_Outputs
{
  public enum TPrintWhat
  {
    ePrintAllDocuments,
    ePrintActiveDocument,
    ePrintSelection,
    ePrintScreenRegion,
  }
}
