// The explorer library's user-interface texts.
namespace VaultExplorer.Common.Properties
{
    public static class Resources
    {
        public static string Title_ChooseDestinationFolder => "Choose destination folder";
        public static string ErrorMsg_PathTooLong => "The path is too long: {0}";
    }
}

namespace VaultExplorer.Common.RevisionAspects.Properties
{
    public static class Resources
    {
        public static string ErrorMsg_NoDocumentsDownloaded => "No documents were downloaded.";
    }
}
