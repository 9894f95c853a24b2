using System.Collections.Generic;
using Lucene.Net.Analysis;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Util;
using MELMELIA.BelriTix.Business.Search;

namespace MELMELIA.BelriTix.Search.Common
{
    /// <summary>
    /// The full-text query parser: terms are looked for in the title, contents and keyword-index
    /// fields, keyword-index matches ranking above title matches and title matches above body text.
    /// </summary>
    internal class SimpleQueryParser : MultiFieldQueryParser
    {
        private static readonly Dictionary<string, float> Boosts = new Dictionary<string, float>
        {
            [Fields.Title] = 1.5f,
            [Fields.Contents] = 1.0f,
            [Fields.Index] = 2.0f,
        };

        public SimpleQueryParser(Analyzer analyzer)
            : base(LuceneVersion.LUCENE_48, new[] { Fields.Title, Fields.Contents, Fields.Index }, analyzer, Boosts)
        {
        }
    }

    /// <summary>The analysis of the "contents" field of the full-text index.</summary>
    internal class FullTextAnalyzer : SearchAnalyzer
    {
    }

    internal static class QueryStringExtensions
    {
        public static bool IsQuoted(this string text)
        {
            return text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"';
        }

        public static string Enquote(this string text)
        {
            return "\"" + text + "\"";
        }
    }
}
