/*
 * Recognizes PCB module components for the category registry. A designator that passes the base
 * prefix check against the PCBM pattern gives the "PCB Modules" category.
 */
using System.Collections.Generic;
using LibraryMigrator.Engine.Interfaces;

namespace LibraryMigrator.Engine.CategoryRecognizer
{
    public class CategoryRecognizerPCBModule : CategoryRecognizerBase
    {
        private const string Designator = "PCBM?";

        public CategoryRecognizerPCBModule(IServerDataProvider serverDataProvider) : base(serverDataProvider)
        {
        }

        public override bool TryRecognize(string designator, Dictionary<string, Parameter> parameterList)
        {
            return IsStartsWithString(designator, Designator);
        }

        public override string Category()
        {
            return "PCB Modules";
        }

        public override string FindComponentType()
        {
            // Tries a strict lookup of "PCB Modules" first. Only if that returns null does it try
            // a strict lookup of the short "PCBM" name. Null from both means no component type is
            // found.
            return ServerDataProvider.FindFullComponentTypeStrict("PCB Modules") ?? ServerDataProvider.FindFullComponentTypeStrict("PCBM");
        }
    }
}
