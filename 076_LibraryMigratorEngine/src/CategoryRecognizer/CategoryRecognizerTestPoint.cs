/*
 * Recognizes test points by designator against the TP pattern and gives the "Test Points"
 * category.
 */
using System.Collections.Generic;
using LibraryMigrator.Engine.Interfaces;

namespace LibraryMigrator.Engine.CategoryRecognizer
{
    public class CategoryRecognizerTestPoint : CategoryRecognizerBase
    {
        private const string Designator = "TP?";

        public CategoryRecognizerTestPoint(IServerDataProvider serverDataProvider) : base(serverDataProvider)
        {
        }

        public override bool TryRecognize(string designator, Dictionary<string, Parameter> parameterList)
        {
            return IsStartsWithString(designator, Designator);
        }

        public override string Category()
        {
            return "Test Points";
        }

        public override string FindComponentType()
        {
            // Tries three lookups in turn, each reached only when the previous one returned null:
            // starts-with "Test Point", then strict "TP", then starts-with "Test_Point" spelled
            // with an underscore.
            return ServerDataProvider.FindFullComponentTypeStartsWith("Test Point") ?? ServerDataProvider.FindFullComponentTypeStrict("TP")
                   ?? ServerDataProvider.FindFullComponentTypeStartsWith("Test_Point");
        }
    }
}
