namespace MELMELIA.Bsdl.Parser
{
    internal partial class BsdlCoreParser
    {
        /// <summary>
        /// The rule table of the generated description grammar (left-hand symbol and right-hand
        /// length of each of its 538 rules). The code base declares the other generated tables
        /// (yyActionTable, yyStateTable, yyTokenName) but fills none of them and has no rule table
        /// at all, so it is declared here, equally unfilled: the description parser cannot run
        /// until the grammar's tables are regenerated.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("lemon", "1.0-melmelia17")]
        private static readonly YYRULEINFO[] yyRuleInfo;

        /// <summary>
        /// Every new parser checks for the tables first: while they are missing it refuses with a
        /// ParseException, which BsdlParser.Parse reports as a parse error of the file (instead of
        /// the parser failing later on a null table).
        /// </summary>
        private readonly bool m_grammarTablesPresent =
            yyActionTable != null && yyStateTable != null && yyRuleInfo != null
                ? true
                : throw new MELMELIA.Common.ParseException(
                    "The BSDL description grammar tables are not in this build, so BSDL files cannot be parsed.");
    }
}
