/*
 * Bundles a preamble token with its string or numeric values, raw text and line number.
 */
namespace MELMELIA.XJEase.Preamble {
using System;
internal struct LexVal {
  public PreambleToken Value;
  public string String;
  public uint ConstantInt;
  public decimal ConstantDecimal;
  public string RawText;
  public int yyLineNo;

  /// <summary>
  /// Returns the raw source text instead of the token or its values.
  /// </summary>
  public override string ToString() { return RawText; }

}
}
