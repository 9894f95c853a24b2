using System;
using System.IO;
using MELMELIA.IO;
using MELMELIA.Reflection;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.Common.Settings
{
	internal class SettingsStoreFolder : ISettingsStoreFolder
	{
        #region Fields

	    private readonly string m_dirPath;
	    private readonly SettingsFileVersioning m_versioning;

        #endregion // Fields
        #region Construction

	    /// <summary>
	    /// The directory is created eagerly. Nothing here checks later whether it still exists.
	    /// </summary>
	    public SettingsStoreFolder(string dirPath)
	    {
            // Always check if the directory exists, and it potentially could be deleted at any point in the lifetime
            // of the application anyway.
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }

	        m_dirPath = dirPath;
	        m_versioning = new SettingsFileVersioning(this);
	    }

        #endregion // Construction
        #region ISettingsStoreFolder Members

        public ISettingsFile<T> GetFile<T>(string filename)
		{
            // Does this file type have VersionSpecific as an attribute? If so, we can't just load XXX.xml, it needs
            // the XXX.4.xml, XXX.4.3.xml style. This is used by the apps that have been compiled to versions of the app.
            bool versionSpecific = typeof(T).HasAttribute<VersionSpecificAttribute>();

            // Both names are worked out now. Files added or removed after this call are not seen
            // by the returned SettingsFile.
            string prependLoadFile = m_versioning.GetLoadFileName(filename, versionSpecific);
            string prependSaveFile = m_versioning.GetSaveFileName(filename);
            // A null load name makes Open return null, which SettingsFile turns into default(T).
            return new SettingsFile<T>(
                () => Open(prependLoadFile, FileMode.Open),
                () => Open(prependSaveFile, FileMode.Create));
        }

        public void Delete(string filename)
        {
            IoHelpers.WrapIoExceptions(() =>
            {
                string fullpath = GetFullPath(filename);
                if (File.Exists(fullpath))
                {
                    File.Delete(fullpath);
                }
            });
        }

        public bool Exists(string filename)
        {
            return IoHelpers.WrapIoExceptions(() =>
            {
                string fullpath = GetFullPath(filename);
                return File.Exists(fullpath);
            });
        }

        /// <summary>
        /// Returns bare file names, so the versioning regex can match them.
        /// </summary>
        public IEnumerable<string> FindFiles(string pattern)
        {
            string globPattern = m_dirPath;

            if (!globPattern.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                globPattern += Path.DirectorySeparatorChar;
            }

            globPattern += pattern;

            // This gets us a complete list of files. It can't find XJEase config files until they've been migrated, 
            // which is OK.
            return Globber.Glob(globPattern).Select(f => Path.GetFileName(f));
        }

        #endregion // ISettingsStoreFolder Members
        #region Private methods

        internal Stream Open(string filename, FileMode mode)
        {
            if (filename != null)
            {
                string fullPath = GetFullPath(filename);
                return IoHelpers.WrapIoExceptions(() => File.Open(fullPath, mode));
            }

            return null;
        }

        private string GetFullPath(string filename)
        {
            return Path.Combine(m_dirPath, filename);
        }

        #endregion // Private methods
	}
}
