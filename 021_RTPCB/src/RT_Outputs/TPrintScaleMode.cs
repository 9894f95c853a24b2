namespace RT_Outputs
{
  /// <summary>
  /// Order gives the integer values the host expects.
  /// </summary>
  public enum TPrintScaleMode
  {
    ePrintStandard,
    ePrintExtents,
    ePrintFitPageWidth,
  }
}
