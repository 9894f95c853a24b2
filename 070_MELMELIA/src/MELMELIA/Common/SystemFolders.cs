using System;
using System.IO;
using Microsoft.Win32;

namespace MELMELIA.Common
{
    /// <summary>The standard MELMELIA folders of this user and installation.</summary>
    public sealed class SystemFolders : ISystemFolders
    {
        public static string MelmeliaAppData =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MELMELIA");

        public static string Settings => Path.Combine(MelmeliaAppData, "Settings");

        public static string LogFiles =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MELMELIA", "Logs");

        public static string SharedDocs =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments), "MELMELIA");

        public static string CompilationTemp => Path.Combine(Path.GetTempPath(), "MELMELIA");

        public static string Bin => Melmelia.BinDir;

        /// <summary>
        /// InstallDirectory registered for this version under HKLM\Software\MELMELIA\&lt;version&gt;;
        /// empty when this version is not installed.
        /// </summary>
        public static string Installation
        {
            get
            {
                try
                {
                    using (var key = Registry.LocalMachine.OpenSubKey(@"Software\MELMELIA\" + MelmeliaVersion.CurrentString))
                        return key?.GetValue("InstallDirectory", null) as string ?? "";
                }
                catch (Exception)
                {
                    return "";
                }
            }
        }

        string ISystemFolders.SharedDocs => SharedDocs;
        string ISystemFolders.Settings => Settings;
        string ISystemFolders.MelmeliaAppData => MelmeliaAppData;
        string ISystemFolders.LogFiles => LogFiles;
        string ISystemFolders.CompilationTemp => CompilationTemp;
        string ISystemFolders.Bin => Bin;
        string ISystemFolders.Installation => Installation;
    }
}
