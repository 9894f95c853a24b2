/*
 * Supplies the Lucene tokenizer and analyzers used by the help search. Text is split wherever a
 * whitespace character appears. The search analyzer then lowercases and Porter-stems each token,
 * while the literal index analyzer keeps tokens exactly as written.
 */
using System.IO;

using Lucene.Net.Analysis;

namespace MELMELIA.BelriTix.Business
{
    internal class WhitespaceTokenizer : CharTokenizer
    {
        public WhitespaceTokenizer(TextReader input)
            : base(input)
        {
        }

        protected override bool IsTokenChar(char c)
        {
            return !char.IsWhiteSpace(c);
        }
    }

    internal class LiteralIndexAnalyzer : Analyzer
    {
        public override TokenStream TokenStream(string fieldName, System.IO.TextReader reader)
        {
            return new WhitespaceTokenizer(reader);
        }
    }

    internal class SearchAnalyzer : Analyzer
    {
        public override TokenStream TokenStream(string fieldName, TextReader reader)
        {
            return new PorterStemFilter(new LowerCaseFilter(new WhitespaceTokenizer(reader)));
        }
    }
}
