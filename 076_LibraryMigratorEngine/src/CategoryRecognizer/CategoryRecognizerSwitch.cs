/*
 * Recognizes switches by designator, against any of the PB, SW and KNB patterns. In the registry's
 * second pass it also recognizes them by the whole word switch in the component name or its
 * Description parameter.
 */
using System.Collections.Generic;
using LibraryMigrator.Engine.Interfaces;

namespace LibraryMigrator.Engine.CategoryRecognizer
{
    public class CategoryRecognizerSwitch : CategoryRecognizerBase
    {
        private const string Designator1 = "PB?";
        private const string Designator2 = "SW?";
        private const string Designator3 = "KNB?";
        /// <summary>
        /// Matches switch only as a whole word, in any case. "Toggle SWITCH" matches, but
        /// "Switches" does not, because a word character follows the h.
        /// </summary>
        private const string ParameterMask = @"\b[Ss][Ww][Ii][Tt][Cc][Hh]\b";

        public CategoryRecognizerSwitch(IServerDataProvider serverDataProvider) : base(serverDataProvider)
        {
        }

        public override bool TryRecognize(string designator, Dictionary<string, Parameter> parameterList)
        {
            return IsStartsWithString(designator, Designator1) || IsStartsWithString(designator, Designator2) || IsStartsWithString(designator, Designator3);
        }

        public override bool TryRecognizeExt(string name, Dictionary<string, Parameter> parameterList)
        {
            // The name is tested before Description, and a match in either one is enough.
            return IsMatchedParameterValue(name) || IsMatchedParameterValue(GetParameterValueByName(parameterList, "Description"));
        }

        public override string Category()
        {
            return "Switches";
        }

        public override string FindComponentType()
        {
            return ServerDataProvider.FindFullComponentTypeStartsWith("Switch");
        }
        
        private bool IsMatchedParameterValue(string value)
        {
            return IsMatched(value, ParameterMask);
        }
    }
}
