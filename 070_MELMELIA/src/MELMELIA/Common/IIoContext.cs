/*
 * Declares the file services callers go through: path helpers relative to BaseDir, an access check
 * that takes AccessMode flags, and opening a file as an IntPtr handle that Close accepts, as a
 * Stream, or as an MmapFile. Most open calls take an isSystemFile flag, and GetIoContext returns a
 * context chosen by file name.
 */
using System;
using System.Diagnostics;
using System.IO;
using MELMELIA.Common.XJInteger;
using MELMELIA.Common.XJString;

namespace MELMELIA.Common
{
    public interface IIoContext : IDisposable
    {
        string BaseDir { [DebuggerStepThrough] get; }
        BaseIoContext BaseContext { [DebuggerStepThrough] get; }
        bool IsDisposed { get; }

        string GetFullPath(string fileName);
        string Relativise(string path);
        bool PathsIdentical(string pathA, string pathB);
        string GetPathRelativeToProject(string path);
        bool Access(string fileName, AccessMode mode, bool isSystemFile);

        IntPtr Open(string fileName, string mode, bool isSystemFile);
        Stream OpenStream(string fileName, FileMode mode, FileAccess access, bool isSystemFile);
        Stream OpenStream(string fileName, FileAccess access, bool isSystemFile);
        void Close(IntPtr handle);
        MmapFile Map(string fileName, bool isSystemFile);
        MmapFile Map(string fileName);
        IIoContext GetIoContext(string filename);
        string GetMelmeliaFileFilePath();
    }
}
