using ResourceTemplate;
using System.IO;
using System.Resources;

namespace VedomostResource
{
    /// <summary>
    /// Creates FileName from the Vedomost resource bytes if it does not exist yet, then opens it
    /// for reading through FileStrim. An existing file wins over the embedded copy. The open stream
    /// belongs to the caller.
    /// </summary>
    class VedomostTemplate : WriteResource
    {

        private Stream stream;
        public Stream FileStrim { get { return stream; } }

        protected override void WriteFile()
        {
            byte[] FileSourse = (byte[])resource_manager.GetObject("Vedomost");
            if (!this.FileExists)
            {
                // The write stream is closed before the file is reopened for reading below.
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

        public VedomostTemplate(string FileName) : base(FileName)
        {
        }

    }
}
