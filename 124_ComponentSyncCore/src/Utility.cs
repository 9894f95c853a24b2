/*
 * Shared helpers: naming of per-table CSV files, the path of timestamped execution logs under the
 * all-users Documents folder, and lookup of the host client's analytics monitor.
 */
using System;
using System.IO;
using ComponentSync.Core.Configuration;
using DXP;
using RT_AnalyticsMonitorInterface;

namespace ComponentSync.Core
{
    public static class Utility
    {
        private const string LogsFolderRelativePath = "Melnotro\\Logs\\ComponentSync";

        private static string LogsFolderPath
        {
            get
            {
                return Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments), LogsFolderRelativePath);
            }
        }

        public static string ToCsvFileName(this DataSourceTable dataSourceTable)
        {
            return ToCsvFileNameWithoutExtension(dataSourceTable) + ".csv";
        }

        /// <summary>
        /// Source "Lib" with table "Resistors" gives "Lib.Resistors"; EisConfigurationExporter
        /// writes this same name as plmType.
        /// </summary>
        public static string ToCsvFileNameWithoutExtension(this DataSourceTable dataSourceTable)
        {
            return dataSourceTable.DataSource.Name + "." + dataSourceTable.Name;
        }

        public static string GenerateExecutionLogFilePath(string configurationName)
        {
            // The "s" format gives yyyy-MM-ddTHH:mm:ss, and colons become dashes because Windows
            // file names cannot contain them, which also affects any colon in configurationName.
            string logFileName = string.Format("{0} - {1:s}.log", configurationName, DateTime.Now).Replace(':', '-');
            return Path.Combine(LogsFolderPath, logFileName);
        }

        public static IAnalyticsMonitor GetAnalyticMonitor()
        {
            try
            {
                // Null-conditional calls return null when the client or its API is missing.
                return GlobalVars.Client?.GetClientAPI()?.GetAnalyticsMonitor();
            }
            catch (Exception ex) when (ex.Message.Contains("Method ClientAPI_GetClientInterface does not exists"))
            {
                return null;
            }
        }
    }
}
