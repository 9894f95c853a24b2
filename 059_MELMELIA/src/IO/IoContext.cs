using System;
using System.IO;
using MELMELIA.Common;

namespace MELMELIA.IO
{
    [Flags]
    public enum OpenOptions
    {
        None = 0,
        /// <summary>The file belongs to the installation or pack, not the user's project.</summary>
        System = 0x1,
        SystemFile = System,
        ShareRead = 0x2,
        ShareWrite = 0x4,
        AllowLongPaths = 0x8,
        Default = ShareRead
    }

    public enum FileAccessMode
    {
        Read = 1,
        Write = 2,
        ReadWrite = 3,
        Append = 4,
        /// <summary>Writing that may change the file's length (append modes).</summary>
        AdjustLength = 8
    }

    public enum LockMode
    {
        Shared,
        Exclusive,

        // Names other parts use for the values above: a read lock is shared, a write lock exclusive
        Read = Shared,
        Write = Exclusive
    }

    /// <summary>A file opened for the XJEase runtime's raw reads and writes.</summary>
    public interface IPrimitiveFile : IDisposable
    {
        bool AtEof { get; }
        void Seek(long offset, SeekOrigin origin);
        long Tell();
        unsafe long Read(void* buffer, long bytes);
        unsafe void Write(void* buffer, long bytes);
        bool Lock(LockMode mode);
        void Unlock();
    }

    /// <summary>
    /// Where a project's files are read and written: paths are resolved relative to the
    /// context, and every access goes through its <see cref="Root"/>.
    /// </summary>
    public interface IIoContext : IDisposable
    {
        string BaseDir { get; }
        RootIoContext Root { get; }
        bool IsDisposed { get; }
        string GetFullPath(string path);
        string Relativise(string path);
        string GetPathRelativeToProject(string path);
        bool PathsIdentical(string pathA, string pathB);
        bool Access(string filename, AccessMode mode, bool isSystemFile);
        Stream Open(string filename, FileMode mode, FileAccess access, OpenOptions options);
        IPrimitiveFile OpenPrimitive(string filename, FileMode mode, FileAccessMode access, OpenOptions options);
        IIoContext GetIoContext(string filename);
        string GetMelmeliaFileFilePath();
        /// <summary>The directory context that project files made through this context are relative to.</summary>
        BaseIoContext BaseContext { get; }
    }

    /// <summary>The context at the root of a tree of contexts: a directory or a pack file.</summary>
    public abstract class RootIoContext : IIoContext
    {
        public abstract string BaseDir { get; }

        public RootIoContext Root => this;

        bool IIoContext.IsDisposed => false;

        public BaseIoContext BaseContext => this as BaseIoContext;

        void IDisposable.Dispose()
        {
        }

        public abstract bool Access(string filename, AccessMode mode, bool isSystemFile);

        public abstract Stream Open(string filename, FileMode mode, FileAccess access, OpenOptions options);

        /// <summary>The plain path of a file, outside any pack file.</summary>
        public abstract string GetFullPathOutsidePackFile(string filename);

        public virtual IPrimitiveFile OpenPrimitive(string filename, FileMode mode, FileAccessMode access, OpenOptions options)
        {
            var fileAccess = access == FileAccessMode.Read ? FileAccess.Read
                : access == FileAccessMode.ReadWrite ? FileAccess.ReadWrite : FileAccess.Write;
            var stream = Open(filename, mode, fileAccess, options);
            if (access == FileAccessMode.Append)
                stream.Seek(0, SeekOrigin.End);
            return new StreamPrimitiveFile(stream);
        }

        /// <summary>Paths resolve against <see cref="BaseDir"/>; an empty base leaves them to the host file system.</summary>
        public string GetFullPath(string path)
        {
            if (path == null)
                return null;
            return BaseDir.Length == 0 || PathUtils.IsAbsolute(path) ? path : Path.Combine(BaseDir, path);
        }

        public string Relativise(string path)
        {
            return BaseDir.Length > 0 && PathUtils.IsAbsolute(path)
                ? PathUtils.MakeRelative(BaseDir + Path.DirectorySeparatorChar, path) : path;
        }

        public string GetPathRelativeToProject(string path)
        {
            PathUtils.ValidatePath(path);
            return Relativise(path);
        }

        public bool PathsIdentical(string pathA, string pathB)
        {
            return PathUtils.PathsEqual(PathUtils.Canonicalise(GetFullPath(pathA)), PathUtils.Canonicalise(GetFullPath(pathB)));
        }

        public IIoContext GetIoContext(string filename)
        {
            string directory = Path.GetDirectoryName(filename);
            return string.IsNullOrEmpty(directory) ? this : new DerivedIoContext(this, directory);
        }

        public string GetMelmeliaFileFilePath()
        {
            return "";
        }

        protected static bool AccessCore(string fullPath, AccessMode mode)
        {
            if (!File.Exists(fullPath))
                return false;
            if ((mode & AccessMode.Write) != 0 && (File.GetAttributes(fullPath) & FileAttributes.ReadOnly) != 0)
                return false;
            return true;
        }

        /// <summary>Opens the resolved file, sharing it for reading; a file in use by another writer gives <see cref="FileLockedException"/>.</summary>
        protected static Stream OpenCore(string fullPath, string filename, FileMode mode, FileAccess access)
        {
            try
            {
                return new FileStream(fullPath, mode, access, access == FileAccess.Read ? FileShare.ReadWrite : FileShare.Read);
            }
            catch (IOException ex) when (File.Exists(fullPath) && !(ex is FileNotFoundException) && !(ex is DirectoryNotFoundException))
            {
                throw new FileLockedException($"{filename}: the file is in use.", ex);
            }
        }

        private sealed class StreamPrimitiveFile : IPrimitiveFile
        {
            private readonly Stream m_stream;

            public StreamPrimitiveFile(Stream stream)
            {
                m_stream = stream;
            }

            public bool AtEof { get; private set; }

            public void Seek(long offset, SeekOrigin origin)
            {
                m_stream.Seek(offset, origin);
                AtEof = false;
            }

            public long Tell() => m_stream.Position;

            public unsafe long Read(void* buffer, long bytes)
            {
                var buf = new byte[bytes];
                int read = m_stream.Read(buf, 0, (int)bytes);
                for (int i = 0; i < read; ++i)
                    ((byte*)buffer)[i] = buf[i];
                AtEof = read < bytes;
                return read;
            }

            public unsafe void Write(void* buffer, long bytes)
            {
                var buf = new byte[bytes];
                for (int i = 0; i < bytes; ++i)
                    buf[i] = ((byte*)buffer)[i];
                m_stream.Write(buf, 0, (int)bytes);
            }

            public bool Lock(LockMode mode)
            {
                if (!(m_stream is FileStream file))
                    return false;
                try
                {
                    file.Lock(0, long.MaxValue);
                    return true;
                }
                catch (IOException)
                {
                    return false;
                }
            }

            public void Unlock()
            {
                (m_stream as FileStream)?.Unlock(0, long.MaxValue);
            }

            public void Dispose() => m_stream.Dispose();
        }
    }

    /// <summary>Hash of a file's content as lower-case hex.</summary>
    public interface IChecksum
    {
        string Calculate(Stream stream);
    }
}
