using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace MELMELIA.CrashReporter.Model
{
    /// <summary>Packs the report files and the user's description into one zip file.</summary>
    public class ZipService
    {
        public const string DetailsEntryName = "Details.txt";

        public string CreateZip(IEnumerable<string> files, string details)
        {
            string zipPath = Path.Combine(Path.GetTempPath(), "ErrorReport_" + Path.GetRandomFileName() + ".zip");
            using (ZipArchive archive = ZipFile.Open(zipPath, ZipArchiveMode.Create))
            {
                var names = new HashSet<string>();
                foreach (string file in files)
                {
                    string name = Path.GetFileName(file);
                    for (int i = 1; !names.Add(name); ++i)
                    {
                        name = Path.GetFileNameWithoutExtension(file) + "_" + i + Path.GetExtension(file);
                    }
                    archive.CreateEntryFromFile(file, name);
                }

                ZipArchiveEntry entry = archive.CreateEntry(DetailsEntryName);
                using (var writer = new StreamWriter(entry.Open(), Encoding.UTF8))
                {
                    writer.Write(details ?? string.Empty);
                }
            }
            return zipPath;
        }
    }
}
