/*
 * Immutable snapshot of a project's identity and history URL. Null GUIDs and a null URL become
 * empty strings, so they can be compared and tested without null checks. A null file name or path
 * throws NullReferenceException naming the argument, and DefaultPcbType may stay null.
 */
namespace ProjectHistory
{
    public class ProjectInfo
    {
        public ProjectInfo(string managedProjectGuid, string fileName, string vaultGuid, string path, string projectHistoryUrl, string defaultPcbType) 
        {
            ManagedProjectGuid = managedProjectGuid ?? string.Empty;
            FileName = fileName ?? throw new System.NullReferenceException(nameof(fileName));
            VaultGuid = vaultGuid ?? string.Empty;
            Path = path ?? throw new System.NullReferenceException(nameof(path));
            ProjectHistoryUrl = projectHistoryUrl ?? string.Empty;
            DefaultPcbType = defaultPcbType;
        }

        public string ManagedProjectGuid { get; }
        public string FileName { get; }
        public string VaultGuid { get; }
        public string Path { get; }
        public string DefaultPcbType { get; }
        public string ProjectHistoryUrl { get; }
    }
}
