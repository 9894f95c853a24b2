using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace MELMELIA.Common.Settings
{
    /// <summary>
    /// Handles all aspects of versioning settings files. Settings files can be either version specific or version agnostic.
    /// With version agnostic files it's a simple task to find the file and open it. With version specific files we look
    /// for the files:
    /// 
    /// XXX.4.xml
    /// XXX.4.3.xml
    /// XXX.4.3.1.xml
    /// XXX.xml
    /// 
    /// in that order when loading, and when saving we save it to XXX.4.xml.
    /// </summary>
    internal class SettingsFileVersioning
    {
        #region Fields

        private readonly ISettingsStoreFolder m_folder;

        #endregion // Fields

        public SettingsFileVersioning(ISettingsStoreFolder folder)
        {
            m_folder = folder;
        }

        /// <summary>
        /// This returns a filename that has been fully versioned, passed the base filename and versioning flag.
        /// </summary>
        public string GetLoadFileName(string baseFileName, bool versionSpecific)
        {
            // A name that already has an extension is used exactly as given, for both loading and
            // saving.
            if (System.IO.Path.GetExtension(baseFileName).Length > 0)
            {
                // They've provided their own extension.
                return baseFileName;
            }

            // First look for the current version
            string thisVersion = GetThisVersionFileName(baseFileName);
            var currentExists = m_folder.FindFiles(thisVersion);
            if (currentExists.Any())
            {
                // We found this version so return it.
                return thisVersion;
            }

            // There's no file for our version, so if it's a version specific file we can return null, because there's
            // nothing valid.
            if (versionSpecific)
                return null;

            // We just couldn't find it, so look for other versions we're compatible with.
            var earliestVersion = new Version(0, 0);
            // Older files are accepted only up to version 3.10. Two-part versions above that, and
            // three-part names, are never picked up.
            var latestVersion = new Version(3, 10);
            string otherFile = null;
            // Matches "base.xml" or "base.M.N.xml" exactly. The escaped base keeps dots in the
            // name literal.
            var regex = new Regex(string.Format(@"^{0}(?:\.(\d+\.\d+))?\.xml$", Regex.Escape(baseFileName)));
            var allMatchingFiles = m_folder.FindFiles(baseFileName + "*.xml");
            foreach (var f in allMatchingFiles)
            {
                var match = regex.Match(f);
                if (match.Success == true)
                {
                    // Got a match - chop the match down
                    string version = match.Groups[1].Value;

                    Version v;
                    if (version.Length == 0)
                    {
                        // A file with no version counts as 0.1. It beats only the starting 0.0, so
                        // any versioned file wins over it.
                        v = new Version(0, 1); // SUPER OLD VERSION
                    }
                    else
                    {
                        v = new Version(version);
                    }

                    // If it's better than the last one and it's one we're compatible with load it.
                    if (v > earliestVersion && v <= latestVersion)
                    {
                        earliestVersion = v;
                        otherFile = f;
                    }
                }
            }

            // Fall back to just the base file.
            if (otherFile == null)
            {
                // This usually finds nothing new, because the regex already accepts "base.xml"
                // with no version.
                string baseFile = baseFileName + ".xml";
                currentExists = m_folder.FindFiles(baseFile);
                if (currentExists.Any())
                {
                    otherFile = baseFile;
                }
            }

            return otherFile;
        }

        public string GetSaveFileName(string baseFileName)
        {
            // Saving always goes to the current family file, so older and unversioned files are
            // left untouched.
            if (System.IO.Path.GetExtension(baseFileName).Length == 0)
            {
                // Always save with a version, so we never overwrite baseFile
                return GetThisVersionFileName(baseFileName);
            }
            else
            {
                // They've provided their own extension, so override everything.
                return baseFileName;
            }
        }

        #region Static methods

        internal static string GetThisVersionFileName(string filenameBase)
        {
            // For example, "Layout" becomes "Layout.4.xml" when Family is 4.
            return string.Format("{0}.{1}.xml", filenameBase, MelmeliaVersion.Family);
        }

        #endregion // Static methods
    }
}
