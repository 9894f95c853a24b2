namespace MELMELIA.BelriTix.Business.Search
{
	using System.Collections.Generic;

	using Lucene.Net.Analysis;
  using Lucene.Net.Index;
  using Lucene.Net.QueryParsers;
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
      : base(Lucene.Net.Util.Version.LUCENE_30, "index_literal", analyser) { }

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
      using var termEnum = reader.Terms(new Term(fieldName));

      // Terms() positions on the first term at or after the seek point, which may already belong
      // to a later field, so the field is checked first.
      if (termEnum.Term?.Field == fieldName)
        yield return termEnum.Term;

      // Terms are sorted by field, so the first term of another field ends the run.
      while (termEnum.Next() && termEnum.Term.Field == fieldName)
        yield return termEnum.Term;
    }
  }

  internal class LiteralIndexAnalyzer : Analyzer
  {
    public override TokenStream TokenStream(string fieldName, System.IO.TextReader reader)
    {
      // To match literal search terms, we need to consider trailing punctuation and other delimiters.
      // Although WhitespaceTokenizer does not guarantee whitespace-only delimters, it's actually better to
      // use it because we don't want extra lowercasing or stemming for literal index searches.
      return new WhitespaceTokenizer(reader);
    }
  }}
