using System.IO;
using MELMELIA.IO;

namespace MELMELIA.Common.Settings.Migrate
{
    /// <summary>
    /// A settings file object which can be migrated.
    /// </summary>
    internal class SettingsFile
    {
        /// <summary>
        /// Filename or leafname (no path) without an extension.
        /// </summary>
        public readonly string OldFilenameBase;

        /// <summary>
        /// The name of the original isolated storage to which this file belonged.
        /// </summary>
        public string OverrideFolder { get; set; }

        /// <summary>
        /// Base name used for migrated settings file.
        /// </summary>
        /// <remarks>
        /// Only used when IsVersionSpecific is false.
        /// </remarks>
        public readonly string NewFilenameBase;

        /// <summary>
        /// Whether or not the way in which the filename is interpreted is version specific
        /// or not.
        /// </summary>
        public readonly bool IsVersionSpecific;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="filename">Filename or leafname (no path) with extension.</param>
        public SettingsFile(string filename)
            : this(filename, filename)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="oldFilename">Filename or leafname (no path) with extension.</param>
        /// <param name="newFilename">Base filename or leafname (no path) with extension.</param>
        public SettingsFile(string oldFilename, string newFilename)
        {
            // Only a ".xml" source is treated as version agnostic, using the same comparison as
            // other paths. Any other extension gives a versioned name.
            IsVersionSpecific = !PathUtils.PathsEqual(Path.GetExtension(oldFilename), ".xml");
            OldFilenameBase = Path.GetFileNameWithoutExtension(oldFilename);
            // With the one-argument constructor the new base equals the old base, e.g.
            // "Layout.dat" gives "Layout" for both.
            NewFilenameBase = Path.GetFileNameWithoutExtension(newFilename);
        }

        /// <summary>
        /// Get the destination migration filename.
        /// </summary>
        /// <param name="familyVersion">MELMELIA version to use in the appended leafname filename.</param>
        /// <returns>Migration filename.</returns>
        public string GetNewFileName(System.Version familyVersion)
        {
            // For version 3.10 a versioned "Layout.dat" becomes "Layout.3.10.xml" and an agnostic
            // "Options.xml" stays "Options.xml". The output is always ".xml".
            return IsVersionSpecific
                   ? $"{NewFilenameBase}.{familyVersion.Major}.{familyVersion.Minor}.xml"
                   : $"{NewFilenameBase}.xml";
        }
    }
}
