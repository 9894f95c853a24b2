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
  }
}
