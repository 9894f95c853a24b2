/*
 * Recognizes transformers by designator against the T pattern. In the registry's second pass it
 * also recognizes them by the whole word transformer in the component name or its Description
 * parameter.
 */
using System.Collections.Generic;
using LibraryMigrator.Engine.Interfaces;

namespace LibraryMigrator.Engine.CategoryRecognizer
{
    public class CategoryRecognizerTransformer : CategoryRecognizerBase
    {
        private const string Designator = "T?";
        /// <summary>
        /// Matches transformer only as a whole word, in any case. "Transformers" does not match,
        /// because a word character follows the final r.
        /// </summary>
        private const string ParameterMask = @"\b[Tt][Rr][Aa][Nn][Ss][Ff][Oo][Rr][Mm][Ee][Rr]\b";

        public CategoryRecognizerTransformer(IServerDataProvider serverDataProvider) : base(serverDataProvider)
        {
        }

        public override bool TryRecognize(string designator, Dictionary<string, Parameter> parameterList)
        {
            return IsStartsWithString(designator, Designator);
        }

        public override bool TryRecognizeExt(string name, Dictionary<string, Parameter> parameterList)
        {
            return IsMatchedParameterValue(name) || IsMatchedParameterValue(GetParameterValueByName(parameterList, "Description"));
        }

        public override string Category()
        {
            return "Transformers";
        }

        public override string FindComponentType()
        {
            // Makes only a starts-with lookup of the short text "Transf", with no fallback.
            return ServerDataProvider.FindFullComponentTypeStartsWith("Transf");
        }
        
        private bool IsMatchedParameterValue(string value)
        {
            return IsMatched(value, ParameterMask);
        }
    }
}
