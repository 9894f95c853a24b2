/*
 * Shared delimiter and quote characters for parameter strings, plus bracketed placeholder names
 * for the owner project and BOM document.
 */
namespace Melnotro.BOM
{
    public static partial class Consts
    {
        public const char ParameterDelimiter = '|';
        public const char SubParameterDelimiter = '¦';
        public const char QuoteChar = '"';
        public const string OwnerProject = "[Project]";
        public const string DefaultBomDocument = "[ActiveBOM Document]";
    }
}
