namespace RT_Outputs
{
  /// <summary>
  /// Order gives the integer values the host expects.
  /// </summary>
  public enum TPrintKind
  {
    ePrintKind_FullColor,
    ePrintKind_GrayScale,
    ePrintKind_Monochrome,
    // Names the callers use for these members.
    PartialCurrentSheet = 3,
    WYPIWYF = 4,
    WYPIWYS = 5,
  }
}
