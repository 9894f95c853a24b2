/*
 * Keeps a most-recently-used file list stored in an injected settings folder. Choosing a listed
 * file raises FileSelected only if the file still exists on disk; otherwise the entry is dropped
 * from the list and an error message is shown.
 */
using Autofac;
using System;
using System.IO;
using MELMELIA.AppsCommon.Settings;
using MELMELIA.Common;
using MELMELIA.DI;
using MELMELIA.Errors;
using MELMELIA.Settings;

namespace MELMELIA.AppsCommon
{
    [Lifetime(Lifetime.IndependentSingleton, LifetimeScope.TestSession)]
    [SettingsFolderId(FolderId.TestSession)]
    public class MruManager : IMruManager
    {
        private readonly ISettingsStoreFolder m_settingsFolder;

        public MruManager(ISettingsStoreFolder settingsFolder)
        {
            m_settingsFolder = settingsFolder;
        }

        /// <summary>
        /// Starts as a list built without a settings folder until InitialiseMruList replaces it.
        /// </summary>
        public MruFileList CurrentMruList { get; private set; } = new MruFileList();

        public event EventHandler<FilenameEventArgs> FileSelected;

        public void InitialiseMruList(string mruFile, int maxEntries)
        {
            // Replaces the whole list object, so code holding the earlier CurrentMruList reference
            // keeps the old list.
            CurrentMruList = new MruFileList(m_settingsFolder, SettingsFile.Mru, maxEntries);
        }

        protected void OnFileSelectedEvent(string filename)
        {
            FileSelected?.Invoke(this, new FilenameEventArgs(filename));
        }

        public virtual void MruListItemSelected(string filename)
        {
            if (File.Exists(filename))
            {
                OnFileSelectedEvent(filename);
            }
            else
            {
                // The entry is removed before the error is shown, so the list stops offering the
                // missing file.
                CurrentMruList.Remove(filename);
                ErrorHelper.ShowErrorMessage(string.Format(Properties.Resources.Error_ProjectNotFound, filename));
            }
        }

        public void AddFile(string filename)
        {
            CurrentMruList.Add(filename);
        }
    }
}
