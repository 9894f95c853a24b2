/*
 * Recognizes resistors from the designator, or from four description-like parameters when the
 * designator is null or empty. Its extended check, used in the registry's second pass, looks at
 * the name and Description and also accepts trimmer words. Every text test goes through the
 * private matchers at the bottom, which combine prefix checks with whole-word regular expressions.
 */
using System.Collections.Generic;
using LibraryMigrator.Contracts;
using LibraryMigrator.Engine.Interfaces;

namespace LibraryMigrator.Engine.CategoryRecognizer
{
    public class CategoryRecognizerResistor : CategoryRecognizerBase
    {
        private const string Designator = "R?";
        private const string ParameterStart1 = "r_";
        private const string ParameterStart2 = "r-";
        /// <summary>
        /// Each mask matches its word only as a whole word, in any letter case. For example, "10k
        /// RES 0603" matches the first mask, but "Resin" does not, because there is no word
        /// boundary after the s.
        /// </summary>
        private const string ParameterMask1 = @"\b[Rr][Ee][Ss]\b";
        private const string ParameterMask2 = @"\b[Rr][Ee][Ss][Ii][Ss][Tt][Oo][Rr]\b";
        private const string ParameterMask3 = @"\b[Tt][Rr][Ii][Mm]\b";
        private const string ParameterMask4 = @"\b[Tt][Rr][Ii][Mm][Mm][Ee][Rr]\b";

        public CategoryRecognizerResistor(IServerDataProvider serverDataProvider) : base(serverDataProvider)
        {
        }

        public override bool TryRecognize(string designator, Dictionary<string, Parameter> parameterList)
        {
            if (string.IsNullOrEmpty(designator))
            {
                // Without a designator, a match in any one of these four parameters is enough, and
                // the designator pattern is not consulted.
                return IsMatchedParameterValue(GetParameterValueByName(parameterList, "Description")) ||
                       IsMatchedParameterValue(GetParameterValueByName(parameterList, "Comment")) ||
                       IsMatchedParameterValue(GetParameterValueByName(parameterList, "Part Description")) || 
                       IsMatchedParameterValue(GetParameterValueByName(parameterList, "Design Item ID"));
            }

            return IsStartsWithString(designator, Designator);
        }

        public override bool TryRecognizeExt(string name, Dictionary<string, Parameter> parameterList)
        {
             return IsMatchedParameterValueExt(name) || IsMatchedParameterValueExt(GetParameterValueByName(parameterList, "Description"));
        }

        public override string Category()
        {
            return "Resistors";
        }

        public override string FindComponentType()
        {
            return ServerDataProvider.FindFullComponentTypeStartsWith("Resistor") ?? ServerDataProvider.FindFullComponentTypeStrict("Res");
        }
        
        private bool IsMatchedParameterValue(string value)
        {
            // Accepts text that starts with "r_" or "r-", as tested by IsStartsWithText, or that
            // contains res or resistor as a whole word.
            return IsStartsWithText(value, ParameterStart1) || 
                   IsStartsWithText(value, ParameterStart2) ||
                   IsMatched(value, ParameterMask1) ||
                   IsMatched(value, ParameterMask2);
        }
        
        private bool IsMatchedParameterValueExt(string value)
        {
             // Adds trim and trimmer as whole words on top of the basic test. A name like "Trimmer
             // 10k" is therefore accepted by this recognizer only in the registry's second pass.
             return IsMatchedParameterValue(value) || 
                    IsMatched(value, ParameterMask3) ||
                    IsMatched(value, ParameterMask4);
        }
    }
}
