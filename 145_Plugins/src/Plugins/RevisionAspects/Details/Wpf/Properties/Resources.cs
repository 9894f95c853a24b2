// The aspect's user-interface texts (its resource table is not in the code base).
namespace Plugins.RevisionAspects.Details.Wpf.Properties
{
    internal static class Resources
    {
        internal static string String_Details => "Details";
        internal static string String_NoFilesInRevision => "No files in revision {0}";
        internal static string String_FilesOf => "Files of {0}";
    }
}
