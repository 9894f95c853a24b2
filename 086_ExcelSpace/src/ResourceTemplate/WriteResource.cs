using System;
using System.IO;
using System.Resources;

namespace ResourceTemplate
{
    /// <summary>
    /// Base for the embedded templates that are written out to a file before use. FileName lies in
    /// the temporary folder; a derived class fills it from its resource in WriteFile. When that
    /// fails the derived class leaves its stream null, which callers take as "no template".
    /// </summary>
    public abstract class WriteResource
    {
        protected ResourceManager resource_manager;
        private string file_name;

        public string FileName { get { return file_name; } }

        public bool FileExists { get { return File.Exists(file_name); } }

        protected abstract void WriteFile();

        protected abstract void CreateResourceManager();

        public WriteResource(string FileName)
        {
            file_name = Path.Combine(Path.GetTempPath(), FileName);
            CreateResourceManager();
            try { WriteFile(); }
            catch (Exception) { }
        }
    }
}
