/*
 * Declares a parameterless void callback type with no marshaling attributes.
 */
namespace RT_Outputs
{
  public delegate void TAllowCancelProcedure();
}
