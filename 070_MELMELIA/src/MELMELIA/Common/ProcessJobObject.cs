using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace MELMELIA.Common
{
    /// <summary>
    /// Runs a process inside a Windows job object, so that <see cref="Abort"/> ends it together with
    /// every process it started.
    /// </summary>
    public class ProcessJobObject
    {
        private const uint CreateSuspended = 0x4;
        private const uint CreateNoWindow = 0x08000000;
        private const uint CreateUnicodeEnvironment = 0x400;
        private const int StartfUseStdHandles = 0x100;
        private const int StartfUseShowWindow = 0x1;
        private const uint Infinite = 0xFFFFFFFF;
        private const uint WaitTimeout = 0x102;

        private readonly object m_lock = new object();
        private IntPtr m_job;
        private bool m_aborted;

        /// <summary>Starts the process, waits for it (up to its timeout) and returns its exit code.</summary>
        public uint Run(ProcessJobInfo info)
        {
            lock (m_lock)
            {
                if (m_aborted)
                    throw new OperationCanceledException();
                m_job = CreateJobObject(IntPtr.Zero, null);
                if (m_job == IntPtr.Zero)
                    throw new Win32Exception();
            }

            try
            {
                var startup = new STARTUPINFO
                {
                    cb = Marshal.SizeOf<STARTUPINFO>(),
                    dwFlags = StartfUseStdHandles | StartfUseShowWindow,
                    wShowWindow = (short)(info.DisplayWindow ? 1 : 0),
                    hStdInput = info.StdIn,
                    hStdOutput = info.StdOut,
                    hStdError = info.StdErr,
                };
                uint flags = CreateSuspended | CreateUnicodeEnvironment | (info.DisplayWindow ? 0 : CreateNoWindow);
                IntPtr environment = info.UseCleanEnvironment ? Marshal.StringToHGlobalUni("\0") : IntPtr.Zero;
                try
                {
                    if (!CreateProcess(null, $"\"{info.Executable}\" {info.Arguments}", IntPtr.Zero, IntPtr.Zero, true, flags,
                            environment, info.WorkingDirectory, ref startup, out PROCESS_INFORMATION process))
                        throw new Win32Exception();
                    try
                    {
                        AssignProcessToJobObject(m_job, process.hProcess);
                        ResumeThread(process.hThread);
                        uint wait = WaitForSingleObject(process.hProcess, info.Timeout == 0 ? Infinite : info.Timeout);
                        if (wait == WaitTimeout)
                        {
                            Abort();
                            throw new TimeoutException("The process did not finish in time.");
                        }
                        lock (m_lock)
                        {
                            if (m_aborted)
                                throw new OperationCanceledException();
                        }
                        GetExitCodeProcess(process.hProcess, out uint exitCode);
                        return exitCode;
                    }
                    finally
                    {
                        CloseHandle(process.hThread);
                        CloseHandle(process.hProcess);
                    }
                }
                finally
                {
                    if (environment != IntPtr.Zero)
                        Marshal.FreeHGlobal(environment);
                }
            }
            finally
            {
                lock (m_lock)
                {
                    CloseHandle(m_job);
                    m_job = IntPtr.Zero;
                }
            }
        }

        /// <summary>Ends the process and every process it started.</summary>
        public void Abort()
        {
            lock (m_lock)
            {
                m_aborted = true;
                if (m_job != IntPtr.Zero)
                    TerminateJobObject(m_job, 1);
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct STARTUPINFO
        {
            public int cb;
            public string lpReserved, lpDesktop, lpTitle;
            public int dwX, dwY, dwXSize, dwYSize, dwXCountChars, dwYCountChars, dwFillAttribute, dwFlags;
            public short wShowWindow, cbReserved2;
            public IntPtr lpReserved2, hStdInput, hStdOutput, hStdError;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct PROCESS_INFORMATION
        {
            public IntPtr hProcess, hThread;
            public int dwProcessId, dwThreadId;
        }

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern IntPtr CreateJobObject(IntPtr attributes, string name);

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool CreateProcess(string application, string commandLine, IntPtr processAttributes, IntPtr threadAttributes,
            bool inheritHandles, uint creationFlags, IntPtr environment, string currentDirectory, ref STARTUPINFO startupInfo,
            out PROCESS_INFORMATION processInformation);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool AssignProcessToJobObject(IntPtr job, IntPtr process);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool TerminateJobObject(IntPtr job, uint exitCode);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern uint ResumeThread(IntPtr thread);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern uint WaitForSingleObject(IntPtr handle, uint milliseconds);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool GetExitCodeProcess(IntPtr process, out uint exitCode);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);
    }
}
