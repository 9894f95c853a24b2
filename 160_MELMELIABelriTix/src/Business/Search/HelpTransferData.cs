namespace MELMELIA.BelriTix.Business.Search
{
	using System.Collections.Generic;

	using Lucene.Net.Analysis;
  using Lucene.Net.Index;
  using Lucene.Net.QueryParsers.Classic;
  using Lucene.Net.Analysis.Core;
  using Lucene.Net.Search;
  using Lucene.Net.Search.Highlight;
  using Lucene.Net.Store;

  using MELMELIA.BelriTix.Search.Common;

  /// <summary>
  /// Parses keyword-index queries against the "index_literal" field, treating the whole input as
  /// one phrase.
  /// </summary>
  internal class IndexQueryParser: QueryParser
  {
    public IndexQueryParser(Analyzer analyser)
      : base(Lucene.Net.Util.LuceneVersion.LUCENE_48, "index_literal", analyser) { }

    public override Lucene.Net.Search.Query Parse(string query)
    {
      // Unquoted input is wrapped in quotes so spaces stay part of a single index entry rather
      // than splitting into separate terms.
      return query.IsQuoted()
        ? base.Parse(query)
        : base.Parse(query.Enquote());
    }
  }

  internal static class IndexReaderExtensions
  {
    /// <summary>
    /// Yields every term of one field in term order; yields nothing if the field has no terms.
    /// </summary>
    public static IEnumerable<Term> EnumerateTerms(this IndexReader reader, string fieldName)
    {
      var termEnum = MultiFields.GetTerms(reader, fieldName)?.GetEnumerator();
      if (termEnum == null)
        yield break;

      while (termEnum.MoveNext())
        yield return new Term(fieldName, termEnum.Term.Utf8ToString());
    }
  }

  internal class LiteralIndexAnalyzer : Analyzer
  {
    protected override TokenStreamComponents CreateComponents(string fieldName, System.IO.TextReader reader)
    {
      // To match literal search terms, we need to consider trailing punctuation and other delimiters.
      // Although WhitespaceTokenizer does not guarantee whitespace-only delimters, it's actually better to
      // use it because we don't want extra lowercasing or stemming for literal index searches.
      return new TokenStreamComponents(new WhitespaceTokenizer(Lucene.Net.Util.LuceneVersion.LUCENE_48, reader));
    }
  }}
