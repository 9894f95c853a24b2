namespace MELMELIA.BelriTix.Business.Search
{
  using Lucene.Net.Analysis;
  using Lucene.Net.Analysis.Standard;

  /// <summary>
  /// Splits on whitespace, lowercases, then stems, so "Saving" and "saves" both reduce to the same
  /// stem.
  /// </summary>
  internal class SearchAnalyzer : Analyzer
  {
    public override TokenStream TokenStream(string fieldName, System.IO.TextReader reader)
    {
      return new PorterStemFilter(new LowerCaseFilter(new WhitespaceTokenizer(reader)));
    }
  }
}
