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
    // Names the callers use for these members.
    Default = 3,
    Fit = ePrintFitPageWidth,
    Scaled = 4,
  }
}
