/*
 * Shared names for the plugin: command identifiers, the parameter names parsed from URL command
 * arguments, the license feature name and the PCB type that hides the history menu item.
 */
namespace ProjectHistory
{
    public static class Constants
    {
        internal static class DefaultPCBTypes
        {
            public const string PCB = "PCB";
            public const string MultiBoardAssembly = "MultiBoardAssembly";
        }

        public const string PluginName = "ProjectHistory";
        public const string ShowProjectHistoryCommand = "ShowProjectHistory";
        
        public const string OpenProjectRevisionUrlCommand = "OpenProjectRevision_URL";
        public const string OpenProjectRevisionCommandProjectGuidParameter = "ProjectGUID";
        public const string OpenProjectRevisionCommandVcsRevisionParameter = "vcsRevision";

        public const string OpenProjectCopyUrlCommand = "OpenProjectCopy_URL";
        public const string OpenProjectCopyCommandRevisionGuidParameter = "revisionGuids";
        public const string OpenProjectCopyCommandRevNameParameter = "revName";

        /// <summary>
        /// Each entry is the plugin name, a colon and a URL command name. X2Interactor joins the
        /// entries with semicolons into the history page URL.
        /// </summary>
        internal static string[] AvailableCommands { get; } =
        {
            PluginName + ":" + OpenProjectRevisionUrlCommand,
            PluginName + ":" + OpenProjectCopyUrlCommand
        };

        /// <summary>
        /// Used as the view name for each history document view.
        /// </summary>
        public const string DocumentKLind = PluginName;
        public const string ProjectsServiceUI = "PROJECTSUI";

        public const string ProjectHistoryLicenseName = "Melnotro_AFS_Project_History";
    }
}
