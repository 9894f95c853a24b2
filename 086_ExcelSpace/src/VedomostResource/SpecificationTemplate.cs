/*
 * Copies the sp template bytes from the Vedomost.Data resources to FileName when that file is
 * absent. It then leaves a read-only stream on the file in FileStrim. An existing file is reused
 * unchanged, and the caller closes the stream.
 */
using ResourceTemplate;
using System.IO;
using System.Resources;

namespace VedomostResource
{
    class SpecificationTemplate : WriteResource
    {
        private Stream stream;
        public Stream FileStrim { get { return stream; } }
        
        protected override void WriteFile()
        {
            byte[] FileSourse = (byte[])resource_manager.GetObject("sp");
            if (!this.FileExists)
            {
                stream = new FileStream(FileName, FileMode.CreateNew, FileAccess.Write);
                stream.Write(FileSourse, 0, FileSourse.Length);
                stream.Close();
            }
            stream = new FileStream(FileName, FileMode.Open, FileAccess.Read);
        }

        protected override void CreateResourceManager()
        {
            // Same resource base name and assembly that Data.ResourceManager uses, so
            // GetObject("sp") returns the embedded template bytes.
            resource_manager = new ResourceManager("Vedomost.Data", typeof(Vedomost.Data).Assembly);
        }

        public SpecificationTemplate(string FileName) : base(FileName)
        {
        }

    }
}
