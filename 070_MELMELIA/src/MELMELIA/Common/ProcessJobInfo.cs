/*
 * Plain data holder of public fields describing one external process to run; it has no behaviour,
 * so callers fill it in.
 */
using System;

namespace MELMELIA.Common
{
    public class ProcessJobInfo
    {
        public string Executable;
        public string Arguments;
        public string WorkingDirectory;
        /// <summary>
        /// The stream and watchdog handles are raw IntPtr values, and this class does nothing with
        /// them itself.
        /// </summary>
        public IntPtr StdIn;
        public IntPtr StdOut;
        public IntPtr StdErr;
        public IntPtr Watchdog;
        public uint Timeout;
        public bool DisplayWindow;
        public bool UseCleanEnvironment;
    }
}
