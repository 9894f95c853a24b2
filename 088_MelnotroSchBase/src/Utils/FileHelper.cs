/*
 * Wraps file-system reads, writes and queries. Depending on the method and its ignoreException
 * flag, failures are logged through NLog and turned into fallback values such as null, an empty
 * array or DateTime.MaxValue instead of propagating. ReadFileSafe builds on ReadAllLines: it calls
 * it in exception-ignoring mode and retries with doubling pauses until it gets lines or its wait
 * budget runs out.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using NLog;

namespace Melnotro.Sch.Base.Utils
{
    public static class FileHelper
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Searches all subdirectories and returns the full path of the file with the latest local
        /// LastWriteTime. It returns null when the directory is missing or nothing matches.
        /// Enumeration errors, such as a denied subdirectory, are not caught here.
        /// </summary>
        public static string GetFileLastUpdated(string commonDirectory, string searchPattern)
        {
            if (Directory.Exists(commonDirectory))
            {
                var extFiles = new DirectoryInfo(commonDirectory);
                var newestFile = extFiles.GetFiles(searchPattern, SearchOption.AllDirectories)
                                         .OrderByDescending(r => r.LastWriteTime).FirstOrDefault();

                if (newestFile != null)
                {
                    return newestFile.FullName;
                }
            }

            return null;
        }

        /// <summary>
        /// Same search, but files written before dateFrom are dropped first. Write times are local,
        /// and DateTime comparison ignores Kind, so a UTC dateFrom shifts the cutoff by the local
        /// offset.
        /// </summary>
        public static string GetFileLastUpdated(string commonDirectory, string searchPattern, DateTime dateFrom)
        {
            if (Directory.Exists(commonDirectory))
            {
                var extFiles = new DirectoryInfo(commonDirectory);
                var newestFile = extFiles.GetFiles(searchPattern, SearchOption.AllDirectories)
                                         .Where(r => r.LastWriteTime >= dateFrom)
                                         .OrderByDescending(r => r.LastWriteTime)
                                         .FirstOrDefault();

                if (newestFile != null)
                {
                    return newestFile.FullName;
                }
            }

            return null;
        }

        public static bool IsValidPath(string path, bool allowRelativePaths = false)
        {
            try
            {
                path = Path.GetFullPath(path);

                if (allowRelativePaths)
                {
                    return Path.IsPathRooted(path);
                }

                // An absolute path is accepted when its root still has text after slashes are
                // trimmed; for example, the root C:\ trims to "C:". Any exception from a null,
                // empty or malformed path yields false.
                return !string.IsNullOrEmpty(Path.GetPathRoot(path).Trim(new[] {'\\', '/'}));
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Tries to read file content, retries in case 'file is being used by another process'.
        /// </summary>
        /// <param name="filePath">Full path</param>
        /// <returns>Array of text lines from the file</returns>
        public static string[] ReadFileSafe(string filePath, Encoding encoding = null)
        {
            // The budget of 1000 drops by each wait while the wait doubles from 10 ms. Reads
            // happen seven times, with sleeps of 10, 20, 40, 80, 160, 320 and 640 ms, about 1.27 s
            // in all. The loop ends after the 640 ms sleep, once the budget falls below zero.
            var symbolsTotal = 1000;
            var symbols = 10;
            while (symbolsTotal > 0) {
                // Any failure returns null here and starts another attempt, including a missing
                // file or a bad path, not only a sharing violation.
                var ret = ReadAllLines(filePath, true, encoding);
                if (ret != null)
                {
                    return ret;
                }
                Thread.Sleep(symbols);
                symbolsTotal -= symbols;
                symbols *= 2;
            }
            // After every attempt fails, an empty array is returned rather than null, so callers
            // cannot tell a failed read from an empty file.
            return new string[0];
        }

        public static string[] ReadAllLines(string filePath, bool ignoreException = false, Encoding encoding = null)
        {
            try
            {
                // A null encoding falls back to Encoding.Default.
                return File.ReadAllLines(filePath, encoding ?? Encoding.Default);
            }
            catch (Exception exception)
            {
                // With ignoreException, every exception becomes null, which lets ReadFileSafe tell
                // a failure apart from an empty file, which gives an empty array.
                if (ignoreException)
                {
                    return null;
                }
                // The listed I/O and permission errors are logged and give an empty array.
                // Anything else, such as ArgumentException for an empty path, is rethrown with its
                // stack trace intact by the bare throw.
                switch(exception)
                {
                    case DirectoryNotFoundException _:
                    case FileNotFoundException _:
                    case IOException _:
                    case UnauthorizedAccessException _:
                    case NotSupportedException _:
                    case System.Security.SecurityException _:
                        Logger.Error(exception);
                        return new string[0];
                    default:
                        throw;
                }
            }
        }

        /// <summary>
        /// Always writes with Encoding.Default and replaces any existing file. A listed failure is
        /// only logged, so the caller gets no sign that nothing was written.
        /// </summary>
        public static void WriteAllText(string filePath, string text, bool ignoreException = false)
        {
            try
            {
                File.WriteAllText(filePath, text, Encoding.Default);
            }
            catch (Exception exception)
            {
                if (ignoreException)
                {
                    return;
                }
                switch (exception)
                {
                    case DirectoryNotFoundException _:
                    case IOException _:
                    case UnauthorizedAccessException _:
                    case NotSupportedException _:
                    case System.Security.SecurityException _:
                        Logger.Error(exception);
                        break;
                    default:
                        throw;
                }
            }
        }

        public static string[] GetFilesSafe(string path, string searchPattern, SearchOption searchOption)
        {
            try
            {
                // Every exception, including invalid arguments, is logged and becomes an empty
                // array.
                return Directory.GetFiles(path, searchPattern, searchOption);
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
                return new string[0];
            }
        }

        public static DateTime GetLastWriteTime(string filePath)
        {
            try
            {
                // Returns UTC, unlike GetFileLastUpdated, which orders by local time.
                return new FileInfo(filePath).LastWriteTimeUtc;
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
                // On failure, DateTime.MaxValue makes the file compare as later than any real
                // timestamp.
                return DateTime.MaxValue;
            }
        }
    }
}
