/*
 * Shared constants for the sync tools: task-scheduler folder names, Windows event log settings,
 * server feature names with their "=True" forms, and the file extensions of the two configuration
 * kinds.
 */
namespace ComponentSync.Core
{
    public class Constants
    {
        /// <summary>
        /// SyncScheduleService.GetTaskFolder finds this folder under the scheduler root by exact,
        /// case-sensitive name, creating it when allowed.
        /// </summary>
        public const string MelnotroTasksFolderName = "Melnotro";
        public const string ComponentSyncTasksFolderName = "ComponentSync";
        public const string PartSyncTasksFolderName = "PartSync";
        public const string TextParameterType = "Text";
        public const string WindowsLogName = "Application";
        public const string WindowsLogAppName = "Melnotro ComponentSync";
        public const int SynchronizationErrorId = 1000;
        public const short WindowsLogCategory = 0;
        public const string ComponentSyncServerFeature = "DBLibSyncSupport";
        /// <summary>
        /// Equals ComponentSyncServerFeature followed by "=True", so the two must change together.
        /// </summary>
        public const string ComponentSyncServerFeatureSupported = "DBLibSyncSupport=True";
        public const string ComponentSyncServerFeatureAllowance = "Melnotro_AFS_PLM_Integration_Library";
        public const string PartSyncServerFeature = "SupplyChainCustomSources";
        /// <summary>
        /// Same pairing with PartSyncServerFeature as above.
        /// </summary>
        public const string PartSyncServerFeatureSupported = "SupplyChainCustomSources=True";
        public const string PartSyncServerFeatureAllowance = "Melnotro_AFS_Custom_Part_Providers";
        public const string ComponentSyncFileExtension = ".CmpSync";
        public const string PartSyncFileExtension = ".PrtSync";
        public const string PartSyncAnalyticsScope = "CustomParts";
    }
}
