/*
 * Splits text on whitespace only, lowercases each token and then Porter-stems it, so "Running" is
 * indexed and searched as "run".
 */
namespace MELMELIA.BelriTix.Business.Search
{
  using Lucene.Net.Analysis;
  using Lucene.Net.Analysis.Core;
  using Lucene.Net.Analysis.En;
  using Lucene.Net.Util;

  internal class SearchAnalyzer : Analyzer
  {
    protected override TokenStreamComponents CreateComponents(string fieldName, System.IO.TextReader reader)
    {
      var source = new WhitespaceTokenizer(LuceneVersion.LUCENE_48, reader);
      return new TokenStreamComponents(source, new PorterStemFilter(new LowerCaseFilter(LuceneVersion.LUCENE_48, source)));
    }
  }
}
