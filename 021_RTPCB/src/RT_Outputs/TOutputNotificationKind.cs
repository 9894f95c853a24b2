/*
 * Notification kinds numbered 0 through 7: three started/finished pairs, then a warning notice and
 * an exclusion notice.
 */
namespace RT_Outputs
{
  public enum TOutputNotificationKind
  {
    eNotifyStartedGeneratingOutput,
    eNotifyFinishedGeneratingOutput,
    eNotifyStartedGeneratingFile,
    eNotifyFinishedGeneratingFile,
    eNotifyStartedPrintingDocument,
    eNotifyFinishedPrintingDocument,
    eNotifyWarningInGeneratedFiles,
    eNotifyGeneratedDirectoryExcluded,
  }
}
