/*
 * Wraps one AssemFiles folder found for an AssemblyStore and chooses which stored copy of a
 * settings file to migrate.
 */
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;

namespace MELMELIA.Common.Settings.Migrate
{
    class IsolatedStorageFolder
    {
        private readonly DirectoryInfo m_dir;

        public readonly AssemblyStore AssemblyStore;
        public readonly string StorePath;

        public IsolatedStorageFolder(AssemblyStore assembly, string path)
        {
            AssemblyStore = assembly;
            StorePath = path;
            m_dir = new DirectoryInfo(path);
        }

        /// <summary>
        /// Returns a bare file name or null. Version-specific files take the highest numeric
        /// major.minor, e.g. X.3.10.xml beats X.3.9.xml, and names without that ending are ignored;
        /// other files need an exact X.xml.
        /// </summary>
        public string FindNewestFile(SettingsFile file)
        {
            if (file.IsVersionSpecific)
            {
                // Find all files.XXX.xml
                var files = m_dir.GetFiles(file.OldFilenameBase + ".*.xml");

                // This will find files that might be called something else. Filter it out to things that match the expected
                // name.
                string ourFile = files.Select(f => new { f, match = Regex.Match(f.Name, @"\.(\d+)\.(\d+)\.xml$") })
                    .Where(a => a.match.Success)
                    .Select(a => new { a.f, Major = int.Parse(a.match.Groups[1].Value), Minor = int.Parse(a.match.Groups[2].Value) })
                    .OrderByDescending(f => f.Major)
                    .ThenByDescending(f => f.Minor)
                    .Select(f => f.f.Name)
                    .FirstOrDefault();

                return ourFile;
            }
            else
            {
                string fileName = file.OldFilenameBase + ".xml";
                if (m_dir.GetFiles(fileName).Any())
                {
                    return fileName;
                }
            }

            return null;
        }
    }
}
