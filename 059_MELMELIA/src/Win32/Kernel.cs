using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32.SafeHandles;

namespace MELMELIA.Win32
{
    /// <summary>Access rights of CreateFile.</summary>
    [Flags]
    public enum CreateFileAccess : uint
    {
        QueryAccess = 0,
        GenericRead = 0x80000000,
        GenericWrite = 0x40000000
    }

    /// <summary>kernel32 functions used by the common code.</summary>
    public static class Kernel
    {
        [DllImport("kernel32.dll")]
        public static extern IntPtr GetCurrentProcess();

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool Beep(uint frequency, uint duration);

        [DllImport("kernel32.dll")]
        public static extern uint GetCurrentProcessId();

        [DllImport("kernel32.dll")]
        public static extern uint GetCurrentThreadId();

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern uint GetProcessId(IntPtr process);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr GetStdHandle(StandardHandle handle);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool SetStdHandle(StandardHandle handle, IntPtr value);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool GetProcessAffinityMask(IntPtr process, out UIntPtr processAffinityMask, out UIntPtr systemAffinityMask);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern SafeWaitHandle OpenThread(ThreadAccess access, bool inheritHandle, uint threadId);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern WaitResult WaitForSingleObject(SafeHandle handle, uint milliseconds);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern UIntPtr SetThreadAffinityMask(SafeHandle thread, UIntPtr affinityMask);

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern SafeFileHandle CreateFile(string fileName, CreateFileAccess access, FileShare share,
            IntPtr securityAttributes, FileMode creationDisposition, CreateFileFlags flags, IntPtr templateFile);

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode, EntryPoint = "GetFinalPathNameByHandleW")]
        private static extern uint GetFinalPathNameByHandle(IntPtr file, StringBuilder path, uint pathLength, GetFinalPathFlags flags);

        /// <summary>The path of an open file as the system resolves it.</summary>
        public static string GetFinalPathNameByHandle(IntPtr file, GetFinalPathFlags flags)
        {
            var path = new StringBuilder(1024);
            uint length = GetFinalPathNameByHandle(file, path, (uint)path.Capacity, flags);
            if (length == 0)
                throw new IOException("GetFinalPathNameByHandle failed", Marshal.GetHRForLastWin32Error());
            if (length > path.Capacity)
            {
                path.Capacity = (int)length;
                GetFinalPathNameByHandle(file, path, (uint)path.Capacity, flags);
            }
            return path.ToString();
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool DuplicateHandle(IntPtr sourceProcess, IntPtr sourceHandle, IntPtr targetProcess,
            out IntPtr targetHandle, uint desiredAccess, bool inheritHandle, DuplicateOptions options);

        /// <summary>Copies a handle of this process into <paramref name="targetProcess"/>.</summary>
        public static IntPtr DuplicateHandle(this IntPtr handle, IntPtr targetProcess)
        {
            if (!DuplicateHandle(GetCurrentProcess(), handle, targetProcess, out IntPtr duplicate, 0, false, DuplicateOptions.SameAccess))
                throw new IOException("DuplicateHandle failed", Marshal.GetHRForLastWin32Error());
            return duplicate;
        }

        [DllImport("kernel32.dll")]
        public static extern CodePage GetConsoleOutputCP();

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool SetConsoleOutputCP(CodePage codePage);
    }

    /// <summary>Console code pages.</summary>
    public enum CodePage : uint
    {
        IBM850 = 850,
        UTF8 = 65001
    }
}
