using System.Collections.Generic;
using System.IO;

namespace MELMELIA.CrashReporter.Model
{
    /// <summary>Saves a report to a folder of the user's choice and removes files that are no longer wanted.</summary>
    public class FileTransferService
    {
        public string Save(string reportPath, string folder)
        {
            string destination = Path.Combine(folder, Path.GetFileName(reportPath));
            File.Copy(reportPath, destination, true);
            return destination;
        }

        public void Delete(IEnumerable<string> files)
        {
            foreach (string file in files)
            {
                try
                {
                    if (File.Exists(file))
                    {
                        File.Delete(file);
                    }
                }
                catch (IOException)
                {
                    // A file still held open by the crashed application is left behind.
                }
                catch (System.UnauthorizedAccessException)
                {
                }
            }
        }
    }
}
