/*
 * Three dialog outcomes, numbered 0, 1 and 2 in declaration order.
 */
namespace RT_Outputs
{
  public enum TDialogResult
  {
    eDialogResultOK,
    eDialogResultCancel,
    eDialogResultBack,
  }
}
