/*
 * Makes sure the GroupVedomost template from the Vedomost.Data resources exists at FileName and
 * then opens it for reading. A file already on disk is kept as it is, not overwritten. The read
 * stream in FileStrim is left open for the caller to close.
 */
using ResourceTemplate;
using System.IO;
using System.Resources;

namespace VedomostResource
{
    class GroupVedomostTemplate : WriteResource
    {
        private Stream stream;
        public Stream FileStrim { get { return stream; } }

        protected override void WriteFile()
        {
            byte[] FileSourse = (byte[])resource_manager.GetObject("GroupVedomost");
            if (!this.FileExists)
            {
                // CreateNew throws if a file has appeared at FileName since the existence check.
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

        public GroupVedomostTemplate(string FileName) : base(FileName)
        {
        }

    }
}
