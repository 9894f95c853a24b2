/*
 * Groups the string values for the NonFacetLanguage and NonFacetAppType encoded field names.
 */
namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Common
{
    public static class Constants
    {
        public static class EncodedFieldNames
        {
            public const string NonFacetLanguage = "Language";
            public const string NonFacetAppType = "AppType";
        }
    }
}
