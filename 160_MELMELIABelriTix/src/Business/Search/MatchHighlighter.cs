namespace MELMELIA.BelriTix.Business.Search
{
  using System.Collections.Generic;
  using System.Linq;
  using System.Text.RegularExpressions;

  using Lucene.Net.Analysis;
  using Lucene.Net.Index;
  using Lucene.Net.Search;
  using Lucene.Net.Search.Highlight;

  using MELMELIA.Collections;
  using MELMELIA.BelriTix.Search.Common;

  /// <summary>
  /// Caution: this class is a bit hacky.
  ///
  /// It is intended to find the terms that match a (previously executed) document query, within
  /// the text of that document. It may be able to do that, but it might return false positives as well,
  /// and I know of at least one query term that it does not detect matches for.
  /// In theory it's also returning matches for stopped words.
  /// It should be OK for finding the strings to underline in a search result.
  /// </summary>
  internal class MatchHighlighter
  {
    private readonly Query m_query;

    public MatchHighlighter(Query query)
    {
      m_query = query;
    }

    /// <summary>
    /// Returns each distinct matched piece of text from the last query; repeats across different
    /// query parts are possible.
    /// </summary>
    public IEnumerable<string> GetMatchingTerms(string text)
    {
      var gatherer = new CollateTermsFormatter();
      FindHighlightTerms(m_query, gatherer, text);
      return gatherer.Terms;
    }

    private static void FindHighlightTerms(Query query, IFormatter formatter, string text)
    {
      // Some query types have members that can be used to find text matches
      switch (query)
      {
        // Boolean queries have child queries
        case BooleanQuery booleanQuery:
          // Recurses into every clause, so terms from prohibited clauses are also highlighted.
          FindHighlightTermsCore(booleanQuery, formatter, text);
          break;

          // Phrase queries have terms
        case PhraseQuery phraseQuery:
          // Phrase terms must appear next to each other, so they are matched as one pattern rather
          // than one by one.
          FindHighlightTermsCore(phraseQuery.GetTerms(), formatter, text);
          break;

          // Term queries are for literal searches, so should contain matchable text
        case TermQuery {Term: {Field: "contents_literal"}} termQuery:
          FindHighlightTermsCore(new[] {termQuery.Term}, formatter, text);
          break;

        default:
          // Wildcard queries are quite hard to resolve matches for, so don't try:
          // The match will at least always have the first letter of the query
          // and Lucene.Net's Highlighter will not be able to generate a match
          FindHighlightTermsCore(query, formatter, text);
          break;
      }
    }

    private static void FindHighlightTermsCore(BooleanQuery query, IFormatter formatter, string text)
    {
      // Match against all the boolean clauses
      // This means for a query like "foo AND bar" we need to match either 'foo' or 'bar'
      // We don't verify whether both were found; that will not give false positives, but there may be
      // false negatives on quick searches. The only time that is likely to happen is if someone has
      // searched for a very common term that is also contained in the file path of many articles.
      foreach (var clause in query.Clauses)
      {
        FindHighlightTerms(clause.Query, formatter, text);
      }
    }

    private static void FindHighlightTermsCore(IEnumerable<Term> terms, IFormatter formatter, string text)
    {
      // The words may be found across multiple lines, so we need to regex the string to match any whitespace.
      // Any other punctuation might be matched by lucene, but whitespace cannot be specified by QueryParser,
      // and \b word boundaries can also not handle punctuation in quoted phrases
      string pattern = @"\b" + terms.Select(t => Regex.Escape(t.Text)).StringJoin(@"\s+") + @"\b";
      
      // Matching ignores case, and Distinct is case-sensitive, so "Save" and "save" are both
      // returned.
      var matches = Regex.Matches(text, pattern, RegexOptions.IgnoreCase)
        .Cast<Match>()
        .Select(m => m.Groups[0].Value)
        .Distinct();

      foreach (string match in matches)
      {
        formatter.HighlightTerm(match, null);
      }
    }

    private static void FindHighlightTermsCore(Query query, IFormatter formatter, string text)
    {
      // The gatherer collects terms as a side effect of highlighting; the returned fragments are
      // thrown away.
      var scorer = new QueryScorer(query);

      // We use a non-fragmenter to make sure the output is the same size as the input
      var highlighter = new Highlighter(formatter, scorer)
      {
        TextFragmenter = new NullFragmenter()
      };
      // Analysis here must match the full-text index analyser, or the stemmed query terms will not
      // line up with text tokens.
      _ = highlighter.GetBestFragments(new FullTextAnalyzer(), "contents", text, 100);
    }
  }
}
