/*
 * Chooses between one print job and several, valued 0 and 1.
 */
namespace RT_Outputs
{
  public enum TPrintJobKind
  {
    ePrintAsSingleJob,
    ePrintAsMultipleJobs,
  }
}
