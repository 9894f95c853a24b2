using System.Collections.Generic;
using System.IO;

namespace MELMELIA.Common
{
    /// <summary>Marks a type that is saved and loaded as XML (settings files, help indexes).</summary>
    public interface ICanSerialize
    {
    }
}

namespace MELMELIA.Settings
{
    /// <summary>The per-application folders of the settings store.</summary>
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
        XJVersion,
        Global,
        // The designer plug-ins' settings (136).
        Launcher,
        // The test applications' own settings (055's recent files), in the test folder.
        TestSession = Test,
    }

    /// <summary>Whether a settings file is kept per MELMELIA version or shared by all versions.</summary>
    public enum SettingsFileScope
    {
        Version,
        VersionAgnostic,
        /// <summary>The user's own file (window layouts), shared by all versions.</summary>
        User
    }

    public interface ISettingsStoreContainer
    {
        ISettingsStoreFolder OpenFolder(FolderId folder);
    }

    public interface ISettingsStoreFolder
    {
        ISettingsFile<T> OpenFile<T>(SettingsFileId fileId);
    }

    /// <summary>Raw file access inside a settings folder, by file name.</summary>
    public interface IDirectSettingsStoreFolder
    {
        void Delete(string filename);
        bool Exists(string filename);
        IEnumerable<string> FindFiles(string pattern);
        Stream Read(string filename);
        Stream Write(string filename);
    }

    public interface ISettingsFile<T>
    {
        /// <summary>The saved settings, or the default of T when there are none.</summary>
        T Load();
        void Save(T value);
    }
}

namespace MELMELIA.IO
{
    /// <summary>File-name pattern matching with '*' and '?' in the last path part.</summary>
    public static class Globber
    {
        public static IEnumerable<string> Glob(string pattern)
        {
            string directory = Path.GetDirectoryName(pattern);
            if (string.IsNullOrEmpty(directory))
                directory = ".";
            if (!Directory.Exists(directory))
                return new string[0];
            return Directory.GetFiles(directory, Path.GetFileName(pattern));
        }
    }
}
