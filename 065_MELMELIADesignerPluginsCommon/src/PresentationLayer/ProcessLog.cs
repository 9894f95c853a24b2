namespace MELMELIA.DesignerPlugins.Common.PresentationLayer
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Describes the running process (host program, runtime, loaded modules) for a crash report.
    /// </summary>
    public class ProcessLog
    {
        /// <summary>
        /// Writes the description to a new temporary file and returns its path.
        /// </summary>
        public string Write()
        {
            var text = new StringBuilder();
            using (Process process = Process.GetCurrentProcess())
            {
                text.AppendLine("Process: " + process.ProcessName + " (" + process.Id + ")");
                text.AppendLine("Started: " + process.StartTime.ToString("u"));
                text.AppendLine("Command line: " + Environment.CommandLine);
                text.AppendLine("OS: " + Environment.OSVersion + (Environment.Is64BitProcess ? " 64-bit" : " 32-bit"));
                text.AppendLine("Runtime: " + Environment.Version);
                text.AppendLine("Working set: " + process.WorkingSet64);
                text.AppendLine("Assemblies:");
                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    text.AppendLine("  " + assembly.FullName);
                }
            }

            string path = Path.Combine(Path.GetTempPath(), "ProcessLog_" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(path, text.ToString());
            return path;
        }
    }
}
