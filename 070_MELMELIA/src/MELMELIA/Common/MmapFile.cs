using System;
using System.IO;
using System.IO.MemoryMappedFiles;
using msclr;

namespace MELMELIA.Common
{
    /// <summary>A file mapped read-only into memory; Address and Length give its bytes.</summary>
    public class MmapFile : IDisposable
    {
        private MemoryMappedFileHolder m_file;
        private MemoryMappedViewAccessor m_view;
        private unsafe byte* m_address;

        protected MmapFile()
        {
        }

        public unsafe MmapFile(string fileName)
        {
            Length = new FileInfo(fileName).Length;
            if (Length == 0)
                return;
            var file = MemoryMappedFile.CreateFromFile(fileName, FileMode.Open, null, 0, MemoryMappedFileAccess.Read);
            m_file = new MemoryMappedFileHolder(file);
            m_view = file.CreateViewAccessor(0, 0, MemoryMappedFileAccess.Read);
            m_view.SafeMemoryMappedViewHandle.AcquirePointer(ref m_address);
        }

        public unsafe void* Address => m_address;

        public long Length { get; protected set; }

        public virtual unsafe void Close()
        {
            if (m_view != null)
            {
                if (m_address != null)
                    m_view.SafeMemoryMappedViewHandle.ReleasePointer();
                m_address = null;
                m_view.Dispose();
                m_view = null;
            }
            m_file?.Dispose();
            m_file = null;
        }

        public void Dispose()
        {
            Close();
        }
    }
}
