/*
 * Writes the perechen template from the Vedomost.Data resources to FileName, but only when no file
 * is there yet. It then reopens the file read-only and exposes it through FileStrim. The caller
 * must close that stream.
 */
using ResourceTemplate;
using System.IO;
using System.Resources;

namespace VedomostResource
{
    public class PerechenTemplate : WriteResource
    {
        private Stream stream;
        public Stream FileStrim { get { return stream; } }

        protected override void WriteFile()
        {
            byte[] FileSourse = (byte[])resource_manager.GetObject("perechen");
            if (!this.FileExists)
            {
                // CreateNew fails instead of overwriting if the file exists by the time it runs.
                stream = new FileStream(FileName, FileMode.CreateNew, FileAccess.Write);
                stream.Write(FileSourse, 0, FileSourse.Length);
                stream.Close();
            }
            stream = new FileStream(FileName, FileMode.Open, FileAccess.Read);
        }

        protected override void CreateResourceManager()
        {
            resource_manager = new ResourceManager("Vedomost.Data", typeof(Vedomost.Data).Assembly);
        }

        public PerechenTemplate(string FileName) : base(FileName)
        {
        }

    }

}
