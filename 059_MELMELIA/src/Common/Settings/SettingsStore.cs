using System;
using System.Collections.Generic;
using MELMELIA.IO;

namespace MELMELIA.Common.Settings
{
    public enum FolderId
    {
        Analyser,
        AppsCommon,
        ChainDebug,
        Developer,
        Help,
        Investigator,
        Mfm,
        Runner,
        Test,
        XJLinkManager,
        MELMELIATakayaApp,
        /// <summary>
        /// New members should be added at the end. Inserting one earlier would shift the numeric
        /// values of those after it.
        /// </summary>
        XJVersion,
    }
    
    public interface ISettingsStoreContainer
    {
        /// <summary>
        /// Select a folder
        /// </summary>
        /// <param name="folder">Folder enum</param>
        /// <returns>IStoreFolder object on success</returns>
        ISettingsStoreFolder OpenFolder(FolderId folder);
    }

    public interface ISettingsStoreFolder
    {
        /// <summary>
        /// Retrieve an object from a store
        /// </summary>
        /// <typeparam name="T">Type of object</typeparam>
        /// <param name="filename">Index for object</param>
        /// <returns>ISettingsFile object</returns>
        ISettingsFile<T> GetFile<T>(string filename);

        /// <summary>
        /// Delete an object from a folder
        /// </summary>
        /// <param name="filename">Index of object</param>
        void Delete(string filename);

        /// <summary>
        /// Determine if file exists within a folder
        /// </summary>
        /// <param name="filename">Index of object</param>
        /// <returns>True if file exists (otherwise False)</returns>
        bool Exists(string filename);

        /// <summary>
        /// Returns filenames matching specified pattern in storage
        /// </summary>
        /// <param name="pattern">regex pattern in format "suitable for .NET regex, but without '*' wildcard containing two '.'s"
        /// e.g "^GLOBAL\.XJHost\.[0-9]{1,6}\.[0-9]{1,6}\.xml" </param>
        /// <returns>List of strings with filenames found</returns>
        IEnumerable<string> FindFiles(string pattern);
    }
    
    public interface ISettingsFile<T>
    {
        /// <summary>
        /// Load a settings file
        /// </summary>
        /// <returns>The content of the file</returns>
        T Load();

        /// <summary>
        /// Save a settings file
        /// </summary>
        /// <param name="data">Settings data to save</param>
        void Save(T data);
    }

    /// <summary>
    /// VersionSpecific is the zero value, so it is the default for an unassigned field.
    /// </summary>
    public enum SettingsFileScope
    {
        VersionSpecific,
        VersionAgnostic
    }
}
