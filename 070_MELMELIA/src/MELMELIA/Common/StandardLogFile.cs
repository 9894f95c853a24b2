using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace MELMELIA.Common
{
    /// <summary>
    /// The process's debug and error log files, named after the program and process id in
    /// <see cref="SystemFolders.LogFiles"/>. A log exists only while it is enabled.
    /// </summary>
    public sealed class StandardLogFile : ILogFile
    {
        private static readonly object s_lock = new object();
        private static StandardLogFile s_debug;
        private static StandardLogFile s_error;

        private StandardLogFile(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; }

        public static StandardLogFile Debug => s_debug;
        public static StandardLogFile Error => s_error;

        public static bool DebugEnabled
        {
            get { return s_debug != null; }
            set { s_debug = value ? (s_debug ?? Create(GetDebugLogBaseName(ProgramName))) : null; }
        }

        public static bool ErrorEnabled
        {
            get { return s_error != null; }
            set { s_error = value ? (s_error ?? Create(GetErrorLogBaseName(ProgramName))) : null; }
        }

        public static string GetFileName(uint processId, string baseName, string extension)
        {
            return Path.Combine(SystemFolders.LogFiles, $"{baseName}-{processId}.{extension}");
        }

        public static string GetErrorLogBaseName(string assemblyName)
        {
            return assemblyName + "-error";
        }

        public static string GetDebugLogBaseName(string assemblyName)
        {
            return assemblyName + "-debug";
        }

        private static string ProgramName =>
            Path.GetFileNameWithoutExtension((Assembly.GetEntryAssembly() ?? typeof(StandardLogFile).Assembly).Location);

        private static StandardLogFile Create(string baseName)
        {
            return new StandardLogFile(GetFileName((uint)Process.GetCurrentProcess().Id, baseName, "log"));
        }

        public void WriteBanner(string text)
        {
            WriteLine($"==== {text} {DateTime.Now:yyyy-MM-dd HH:mm:ss} ====");
        }

        public void Write(string text)
        {
            lock (s_lock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FileName));
                File.AppendAllText(FileName, text);
            }
        }

        public void WriteLine(string text)
        {
            Write(text + "\r\n");
        }
    }
}
