/*
 * Recognizes relays for the category registry. A designator accepted by the base prefix check
 * against either the RL or the RLS pattern gives "Relays", and the component type comes from a
 * starts-with lookup of "Relay".
 */
using System.Collections.Generic;
using LibraryMigrator.Engine.Interfaces;

namespace LibraryMigrator.Engine.CategoryRecognizer
{
    public class CategoryRecognizerRelay : CategoryRecognizerBase
    {
        private const string Designator1 = "RL?";
        private const string Designator2 = "RLS?";

        public CategoryRecognizerRelay(IServerDataProvider serverDataProvider) : base(serverDataProvider)
        {
        }

        public override bool TryRecognize(string designator, Dictionary<string, Parameter> parameterList)
        {
            return IsStartsWithString(designator, Designator1) || IsStartsWithString(designator, Designator2);
        }

        public override string Category()
        {
            return "Relays";
        }

        public override string FindComponentType()
        {
            return ServerDataProvider.FindFullComponentTypeStartsWith("Relay");
        }
    }
}
