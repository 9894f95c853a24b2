/*
 * Returns the path of a zipped project after a five-second delay. If a fixed file on the C drive
 * exists, that path is used; otherwise the user picks a file in an open-file dialog, and
 * cancelling it throws InvalidOperationException.
 */
using System;
using System.Threading.Tasks;

namespace ProjectHistory.Commands
{
    internal class ProjectServiceStub
    {
        public static async Task<string> DownloadProjectRevisionAsync(string sessionId, string projectGuid, string projectRevisionGuid, string destinationDirectoryPath)
        {
            var testProjectZipFile = @"C:\Test_PCB_Project.zip";
            if (!System.IO.File.Exists(testProjectZipFile))
            {
                // The dialog is shown before the first await, so it runs on the caller's thread.
                var sfd = new Microsoft.Win32.OpenFileDialog
                {
                    Title = "Mimic retrieving .zip with a Project inside",
                    Filter = "Zipped AD project|*.zip"
                };
                bool? dialogResult = sfd.ShowDialog();
                if (dialogResult != true)
                {
                    throw new InvalidOperationException("You have to select a .zip file with some AD project inside");
                }

                testProjectZipFile = sfd.FileName;
            }

            // ConfigureAwait(false) lets the method finish off the calling thread once the delay
            // ends.
            await Task.Delay(TimeSpan.FromSeconds(5)).ConfigureAwait(false);
            return testProjectZipFile;
        }
    }

}
