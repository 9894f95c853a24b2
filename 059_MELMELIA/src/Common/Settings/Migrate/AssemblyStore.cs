/*
 * Lists, for each old assembly whose isolated storage settings may be migrated, the settings
 * folder it belongs under and the settings files it owned. MigrateData is the fixed table:
 * IsolatedStorageEnumerator indexes it by Name and pairs each store found on disk with an
 * IsolatedStorageFolder, which looks up the files each SettingsFile names.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace MELMELIA.Common.Settings.Migrate
{
    /// <summary>
    /// Implementing IEnumerable and having a public Add lets the table below use
    /// collection-initializer syntax, where each braced entry calls Add in order.
    /// </summary>
    class AssemblyStore : IEnumerable<SettingsFile>
    {
        // This is the set of all assemblies from version 2, so we can migrate this data. We don't bother migrating
        // version 1 data. I'm not actually sure tha version 2 data exists, but we may as well try...
        public static readonly AssemblyStore[] MigrateData = new[]
        {
            new AssemblyStore("Analyser", "Analyser")
            {
                new SettingsFile("ApplicationLayout"),
                new SettingsFile("ApplicationOptions"),
                new SettingsFile("MessageBoxes"),
            },

            new AssemblyStore("AnalyserCommon", "Analyser")
            {
                new SettingsFile("AnalyserCommonOptions", "CommonOptions")
            },

            new AssemblyStore("AppsCommon", "AppsCommon"),

            new AssemblyStore("ChainDebug", "ChainDebug")
            {
                new SettingsFile("ChainDebugMessageBoxes", "MessageBoxes"),
                new SettingsFile("ChainDebugOptions", "Options"),
                new SettingsFile("ChainDebugLayour", "Layout")
            },

            new AssemblyStore("Developer", "Developer")
            {
                new SettingsFile("Options"),
                new SettingsFile("Filter.xml"),
                new SettingsFile("Layout"),
                new SettingsFile("MessageBoxes"),
                new SettingsFile("Mru.xml"),
                new SettingsFile("Editor"),
                new SettingsFile("Editor-bsdl"),
                new SettingsFile("EditorCommon"),
                new SettingsFile("TestOutput"),
                new SettingsFile("DftOptions"),
                new SettingsFile("Website"),
                new SettingsFile("ApplicationDocking"),
                new SettingsFile("BalloonTip"),
                new SettingsFile("XJEase") { OverrideFolder = "AppsCommon" }
            },

            new AssemblyStore("testui", "Test")
            {
                new SettingsFile("testui_settings"),
                new SettingsFile("testui_testselections")
            },

            new AssemblyStore("XJRunner", "Runner")
            {
                new SettingsFile("RunnerOptions", "Options"),
                new SettingsFile("RunnerLayout", "Layout"),
                new SettingsFile("RunnerMruFiles.xml", "MruFiles.xml"),
                new SettingsFile("RunnerMruUsers.xml", "MruUsers.xml"),
                new SettingsFile("MessageBoxes"),
            },

            new AssemblyStore("XJRunnerUtilities", "Runner")
            {
                new SettingsFile("TestOutputFind")
            },

            new AssemblyStore("xjlinkmgr", "XJLinkManager")
            {
                new SettingsFile("XJLinkManagerLayout", "Layout")
            },

            new AssemblyStore("MELMELIA.TestCode", "Test")
            {
                new SettingsFile("uadebugger"),
            }
        };

        /// <summary>
        /// The key the enumerator matches against an identity's assembly name, ignoring case; it
        /// must be unique across MigrateData, because every Name is added to a dictionary with
        /// Dictionary.Add.
        /// </summary>
        public readonly string Name;
        /// <summary>
        /// Values repeat across stores, e.g. Analyser for both Analyser and AnalyserCommon, and
        /// Runner for both XJRunner and XJRunnerUtilities.
        /// </summary>
        public readonly string SettingsFolder;

        /// <summary>
        /// Kept in the order added, and enumeration returns them in that order.
        /// </summary>
        private readonly List<SettingsFile> m_files = new List<SettingsFile>();

        public AssemblyStore(string assemblyName, string settingsFolder)
        {
            Name = assemblyName;
            SettingsFolder = settingsFolder;
        }

        public void Add(SettingsFile file)
        {
            m_files.Add(file);
        }

        #region IEnumerable<SettingsFile> Members

        /// <summary>
        /// Both enumerators hand out the list's own enumerator, so adding a file during enumeration
        /// throws as it does for List&lt;T&gt;.
        /// </summary>
        public IEnumerator<SettingsFile> GetEnumerator()
        {
            return m_files.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_files.GetEnumerator();
        }

        #endregion // IEnumerable<SettingsFile> Members
    }
}
