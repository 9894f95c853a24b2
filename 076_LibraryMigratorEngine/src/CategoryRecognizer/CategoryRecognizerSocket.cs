/*
 * Recognizes sockets. A designator that passes the base prefix check against the SK pattern gives
 * "Sockets". The component type comes from a starts-with lookup of "Socket", falling back to a
 * starts-with lookup of "SK" when the first returns null.
 */
using System.Collections.Generic;
using LibraryMigrator.Engine.Interfaces;

namespace LibraryMigrator.Engine.CategoryRecognizer
{
    public class CategoryRecognizerSocket : CategoryRecognizerBase
    {
        private const string Designator = "SK?";

        public CategoryRecognizerSocket(IServerDataProvider serverDataProvider) : base(serverDataProvider)
        {
        }

        public override bool TryRecognize(string designator, Dictionary<string, Parameter> parameterList)
        {
            return IsStartsWithString(designator, Designator);
        }

        public override string Category()
        {
            return "Sockets";
        }

        public override string FindComponentType()
        {
            return ServerDataProvider.FindFullComponentTypeStartsWith("Socket") ?? ServerDataProvider.FindFullComponentTypeStartsWith("SK");
        }
    }
}
