/*
 * Resolves named special strings for a project from a JSON file called .SpecialStrings in the
 * project file's folder. The file is read once, on the first TryGet, and the properties of its
 * Parameters object are kept in a case-insensitive map that later lookups read without touching
 * the disk.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Design.Project;
using Newtonsoft.Json.Linq;
using NLog;

namespace Melnotro.Sch.Core.ProjectUtils
{
    public class ProjectSpecialStringResolver
    {
        private readonly string projectPath;
        private readonly ConcurrentDictionary<string, string> specialStrings = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private bool isInitialized = false;

        public ProjectSpecialStringResolver(string projectPath)
        {
            this.projectPath = projectPath;
        }

        private void Initialize()
        {
            // The unlocked test skips the lock once loading is done, and the test inside the lock
            // stops a thread that was waiting on it from reading the file again. An empty path
            // returns without setting the flag, so nothing loads and every TryGet reports false.
            if (isInitialized) { return; }
            lock (this)
            {
                if (isInitialized || string.IsNullOrEmpty(projectPath)) { return; }

                var projectSpecialStringsPath = Path.Combine(Path.GetDirectoryName(projectPath), ".SpecialStrings");
                if (File.Exists(projectSpecialStringsPath))
                {
                    LoadDataFromFile(projectSpecialStringsPath);
                }
                // Set even when the file is missing or fails to parse, because LoadDataFromFile
                // catches its own errors, so the file is not tried again.
                isInitialized = true;
            }
        }

        private void LoadDataFromFile(string filePath)
        {
            try
            {
                var jObject = JObject.Parse(File.ReadAllText(filePath));
                if (!jObject.TryGetValue("Parameters", out var specialStringsToken)) { return; }

                foreach (var token in specialStringsToken.Children())
                {
                    if (!(token is JProperty property)) { continue; }
                    // Keys compare ignoring case, so of two properties that differ only in case
                    // the first one wins.
                    if (specialStrings.ContainsKey(property.Name)) { continue; }

                    specialStrings.TryAdd(property.Name, property.Value.ToObject<string>());
                }
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error($"Special string resolver failed: {ex.Message}", ex);
            }
        }

        public bool TryGet(string name, out string value)
        {
            Initialize();
            return specialStrings.TryGetValue(name, out value);
        }
    }
}
