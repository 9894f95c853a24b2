/*
 * Recognizes transistors from the designator, in one branch confirmed by parameter text, and
 * supplies the transistor component type.
 */
using System.Collections.Generic;
using LibraryMigrator.Engine.Interfaces;

namespace LibraryMigrator.Engine.CategoryRecognizer
{
    public class CategoryRecognizerTransistor : CategoryRecognizerBase
    {
        private const string Designator1 = "Q?";
        private const string Designator2 = "TR?";
        private const string ParameterMask = @"\b[Tt][Rr][Aa][Nn][Ss]\b";

        public CategoryRecognizerTransistor(IServerDataProvider serverDataProvider) : base(serverDataProvider)
        {
        }

        public override bool TryRecognize(string designator, Dictionary<string, Parameter> parameterList)
        {
            // A designator that passes the prefix check against the TR pattern is enough on its
            // own. In the other branch, the designator must equal the Q pattern text by plain
            // string equality. It must also be backed by the whole word trans, in any case, in
            // Description, Comment, Part Description or Design Item ID.
            return IsStartsWithString(designator, Designator2) || 
                   (designator == Designator1 && 
                    (IsMatchedParameterValue(GetParameterValueByName(parameterList, "Description")) ||
                     IsMatchedParameterValue(GetParameterValueByName(parameterList, "Comment")) ||
                     IsMatchedParameterValue(GetParameterValueByName(parameterList, "Part Description")) ||
                     IsMatchedParameterValue(GetParameterValueByName(parameterList, "Design Item ID"))));
        }

        public override string Category()
        {
            return "Transistors";
        }

        public override string FindComponentType()
        {
            // Falls back to a strict lookup of "Trans" only when the starts-with lookup of
            // "Transistor" returns null.
            return ServerDataProvider.FindFullComponentTypeStartsWith("Transistor") ?? ServerDataProvider.FindFullComponentTypeStrict("Trans");
        }
        
        private bool IsMatchedParameterValue(string value)
        {
            return IsMatched(value, ParameterMask);
        }
    }
}
