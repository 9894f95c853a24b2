/*
 * Finds which processes hold a file or directory open by running the external handle64.exe tool on
 * the path's final resolved name and parsing process ids from its output. The path is first opened
 * with query-only access, and the handle's final DOS-volume path, without any \\?\ prefix, is
 * passed to the tool. A nonzero exit code or a failed launch becomes an IOException carrying the
 * tool's error and output text, and ids with no running process are dropped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Microsoft.Win32.SafeHandles;
using MELMELIA.Common;
using MELMELIA.Win32;

namespace MELMELIA.IO {
    public static class LockedFiles {
        public static IList<Process> EnumerateProcesses(string path) {
            try {
                var finalPath = GetFinalPath(path);

                var handleTool = 
                    new CommandLineAppRunner("handle64.exe", finalPath, "/accepteula") {
                        CreateWindow = false
                    };

                var exitCode = handleTool.Execute(null);
                if (exitCode != 0) {
                    var message = GetErrorMessage(handleTool, exitCode);
                    throw new IOException(message);
                }

                return GetProcessList(handleTool.OutputText);
            } catch (Win32Exception e) {
                throw new IOException("Failed to launch handle utility: " + e.Message, e);
            }
        }

        private static string GetFinalPath(string path) {
            using (var handle = OpenHandle(path)) {
                var rawPath = Kernel.GetFinalPathNameByHandle(handle.DangerousGetHandle(), GetFinalPathFlags.VolumeNameDos);
                // For example "\\?\C:\data\a.txt" becomes "C:\data\a.txt".
                return rawPath.StartsWith(@"\\?\") ? rawPath.Substring(4) : rawPath;
            }
        }

        private static SafeFileHandle OpenHandle(string path) {
            // Opening a directory handle with CreateFile requires backup semantics, so the flag
            // depends on whether the path is an existing directory.
            var fileType = Directory.Exists(path) ? CreateFileFlags.BackupSemantics : CreateFileFlags.Normal;
            var handle = Kernel.CreateFile(path, CreateFileAccess.QueryAccess, FileShare.ReadWrite,
                IntPtr.Zero, FileMode.Open, fileType, IntPtr.Zero);

            if (handle.IsInvalid) {
                throw new IOException(string.Format("Failed to open handle to '{0}' ({1})", path, Marshal.GetLastWin32Error()));
            }
            return handle;
        }

        private static List<Process> GetProcessList(string output) {
            // Matches a digit run preceded by whitespace, "pid:" and whitespace and followed by
            // whitespace, so "pid: 1234 type" yields 1234.
            var regex = new Regex(@"(?<=\s+pid:\s+)\b(\d+)\b(?=\s+)");
            return regex.Matches(output)
                .OfType<Match>()
                .Select(match => GetProcess(int.Parse(match.Value)))
                .Where(p => p != null).ToList();
        }

        private static string GetErrorMessage(CommandLineAppRunner handleTool, int exitCode) {
            var message = string.Format("Failed to enumerate processes ({0} exited with code {1})", handleTool.Application, exitCode);
            if (handleTool.ErrorText.Length > 0) {
                message += "\r\n  Error: " + handleTool.ErrorText;
            }
            if (handleTool.OutputText.Length > 0) {
                message += "\r\n  Output: " + handleTool.OutputText;
            }
            return message;
        }

        internal static Process GetProcess(int processId) {
            try {
                // GetProcessById throws ArgumentException when no process has that id, such as one
                // that exited after the tool ran.
                return Process.GetProcessById(processId);
            } catch (ArgumentException) { return null; }
        }
    }
}
