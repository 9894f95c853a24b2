namespace Melnotro.Sch.Base
{
  /// <summary>
  /// NetAdapter invalid index
  /// </summary>
  public static class NetAdapterIndices
  {
    /// <summary>
    /// Invalid index value
    /// </summary>
    public const int NetAdapterDefaultIndex = -1;
  }
}
