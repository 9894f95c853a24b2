/*
 * Shared names: the server module name, the two document kind codes that CreateConfiguration
 * switches on, placeholder parameter values and the executor file name.
 */
namespace ComponentSync.Server
{
    public class Constants
    {
        public const string ServerName = "ComponentSync";
        public const string ComponentSyncDocumentKind = "CmpSync";
        public const string PartSyncDocumentKind = "PrtSync";

        public const string NoneValue = "None";
        public const string AutoParameter = "<Auto>";
        public const string SkipParameter = "<Skip>";
        public const string ExecutorFileName = "ComponentSync.Executor.exe";
    }
}
