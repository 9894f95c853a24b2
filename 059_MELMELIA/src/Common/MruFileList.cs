using System.IO;
using MELMELIA.Settings;

namespace MELMELIA.Common
{
    /// <summary>
    /// A most-recently-used list of files, kept as full paths. Without a settings file (the parameterless
    /// constructor) it stays empty: it is the list of an application that keeps none.
    /// </summary>
    public class MruFileList : MruList
    {
        private const string Ellipsis = "...";

        public MruFileList()
            : base(4)
        {
        }

        public MruFileList(ISettingsStoreFolder settingsFolder, SettingsFileId settingsFileId, int maxEntries)
            : base(settingsFolder, settingsFileId, maxEntries)
        {
        }

        protected override string NormaliseEntry(string entryName)
        {
            return Path.GetFullPath(entryName);
        }

        /// <summary>
        /// A path longer than maxLength keeps its root and file name and drops folders from the front of the
        /// rest, e.g. "C:\projects\boards\demo\demo.xjd" becomes "C:\...\demo\demo.xjd"; a file name that is
        /// itself too long is cut at its end.
        /// </summary>
        public override string ShortenEntryName(string entryname, int maxLength)
        {
            if (entryname.Length <= maxLength)
                return entryname;

            string root = Path.GetPathRoot(entryname) ?? "";
            string fileName = Path.GetFileName(entryname);
            string rest = entryname.Substring(root.Length, entryname.Length - root.Length - fileName.Length);

            while (true)
            {
                int next = rest.IndexOf(Path.DirectorySeparatorChar, 1);
                if (next < 0)
                    break;
                rest = rest.Substring(next);
                string shortened = root + Ellipsis + rest + fileName;
                if (shortened.Length <= maxLength)
                    return shortened;
            }

            string candidate = root + Ellipsis + Path.DirectorySeparatorChar + fileName;
            return candidate.Length <= maxLength ? candidate : fileName.Substring(0, System.Math.Max(0, maxLength - Ellipsis.Length)) + Ellipsis;
        }
    }
}
