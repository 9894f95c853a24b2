using System.IO;
using MELMELIA.AppsCommon.Settings;
using MELMELIA.IO;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs;

/// <summary>
/// Describes a destination for two types of save: Save As and Back Up
/// </summary>
/// <param name="Directory">The root directory that will have the project's files saved under it, with or without its directory structure</param>
/// <param name="XjdPath">The destination XJD path, either in <paramref name="Directory"/> or in a subdirectory if <paramref name="KeepStructure"/> is true.
/// It is not enforced that <paramref name="Directory"/> is the root of <paramref name="XjdPath"/> because there may be a Save As where we do not want to keep the
/// existing structure above <see cref="MELMELIA.AppsCommon.GlobalPreferences.DefaultProjectPath"/>.</param>
/// <param name="KeepStructure">
/// If true then the paths specified in the SaveProject etc. API functions will be called with '*EssentialsDirectory' directories that are the Directory argument
/// with the proper relative path to the directory containing the XJD file. If false then the paths specified will be placed directly under <paramref name="Directory"/>
/// and must be unique in their filenames.</param>
public record SaveProjectDestination(string Directory, string XjdPath, bool KeepStructure = true) {

    /// <summary>
    /// Backup projects do not keep the structure; each backup is placed in a new unique subdirectory of a 'BackUp' directory beside the original
    /// </summary>
    /// <param name="originalPreamblePath">A file path, with its .xje file, representing the project being backed up</param>
    /// <returns>The destination for the backup</returns>
    public static SaveProjectDestination GetBackupDestination(string originalPreamblePath) {
        string backupDirectoryPath = GetBackupDirPath();
        // Only the extension changes, so the backup keeps the preamble's name. For example,
        // "Alpha.xje" becomes "Alpha.xjd".
        string backupProjectName = Path.GetFileNameWithoutExtension(originalPreamblePath) + ".xjd";
        string backupXJDPath = Path.Combine(backupDirectoryPath, backupProjectName);
        // KeepStructure is false, so every project file is placed directly in the backup folder
        // and the file names must not clash. Here Directory is also the folder that holds XjdPath.
        return new SaveProjectDestination(backupDirectoryPath, backupXJDPath, false);


        string GetBackupDirPath() {
            string directoryPath = Path.GetDirectoryName(originalPreamblePath);
            // For "C:\Tests\Alpha\Alpha.xje" this gives "C:\Tests\Alpha\BackUp", beside the
            // original. The unique subfolder for this backup goes under it.
            string projectRootDirectoryPath = Path.Combine(directoryPath, "BackUp");
            var backupDirectoryName = new UniqueDirectoryName(projectRootDirectoryPath);
            // A new path is asked for on every call, so a later backup never writes over an
            // earlier one.
            return backupDirectoryName.GetUniquePath(); // Each backup must be in a new sub-dir
        }
    }

    /// <summary>
    /// Takes the filename of <see cref="XjdPath"/> as the new preamble name, returning the destination preamble filename INCLUDING '.xje'
    /// </summary>
    public string GetPreambleFilename() => Path.GetFileNameWithoutExtension(XjdPath) + ".xje";

    /// <summary>
    /// Returns the settings filename that belongs to <see cref="XjdPath"/>
    /// </summary>
    public string GetSettingsFilename() => ProjectSettings.GetSettingsFileName(XjdPath);

    /// <summary>
    /// Returns the directory that contains <see cref="XjdPath"/>
    /// </summary>
    /// <returns>The absolute path to the project directory in the destination</returns>
    public string GetProjectDirectory() => Path.GetDirectoryName(XjdPath);

    /// <summary>
    /// Returns the full path to the new file's .xje path (used for <see cref="ProjectPreamble.SaveAs(string)"/>)
    /// </summary>
    public string GetPreamblePath() => Path.Combine(GetProjectDirectory(), GetPreambleFilename());
}
