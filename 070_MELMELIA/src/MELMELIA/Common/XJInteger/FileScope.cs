/*
 * Holds a table of native file-info pointers indexed by small integer handles, and closes them all
 * on Dispose. A FileValue keeps only its scope and handle and looks the pointer up through GetInfo
 * on every call, so once a slot is closed every FileValue sharing that handle fails instead of
 * reaching a closed file. Closed slots are set to zero rather than removed, which leaves every
 * other handle index unchanged. OpenModeInterpret turns an fopen-style mode string into a native
 * mode string plus an access bitmask.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Text;
using MELMELIA.Common.XJString;

namespace MELMELIA.Common.XJInteger
{
    public class FileScope : IDisposable
    {
        /// <summary>
        /// Every character of a mode string must appear here; any other character makes
        /// OpenModeInterpret throw an IOException.
        /// </summary>
        private const string ValidModes = "arw+bcn";

        /// <summary>
        /// The slot index is the handle a FileValue carries; IntPtr.Zero marks a closed slot.
        /// </summary>
        private readonly List<IntPtr> m_files = new List<IntPtr>();
        private volatile bool m_aborting;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1816")]
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            CloseAllFiles();
        }

        private void ReleaseFiles()
        {
            CloseAllFiles();
        }

        private void CloseAllFiles()
        {
            // Runs over every slot, including closed ones; CloseFile skips zero slots, so a second
            // pass closes nothing.
            for (int handle = 0; handle < m_files.Count; ++handle)
            {
                CloseFile(handle);
            }
        }

        /// <summary>
        /// Closes the native file at this slot and zeroes it; a handle at or past the table end, or
        /// one already closed, is ignored because GetInfo returns IntPtr.Zero for both.
        /// </summary>
        internal unsafe void CloseFile(int handle)
        {
            IntPtr infoPtr = GetInfo(handle);
            if (infoPtr != IntPtr.Zero)
            {
                Module1.CloseFile((XJ_FILE_INFO*)infoPtr.ToPointer());
                m_files[handle] = IntPtr.Zero;
            }
        }

        public void CloseFile(FileValue file)
        {
            CloseFile(file.Handle);
        }

        public void ClearAbort()
        {
            m_aborting = false;
        }

        /// <summary>
        /// Handles at or beyond the table size resolve to IntPtr.Zero, which callers treat as no
        /// open file.
        /// </summary>
        internal IntPtr GetInfo(int handle)
        {
            if (handle >= m_files.Count)
            {
                return IntPtr.Zero;
            }

            return m_files[handle];
        }

        internal static void ThrowInterruptedException()
        {
            throw new RuntimeInterruptedException("File operation was interrupted.");
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502")]
        private unsafe string OpenModeInterpret(string mode, bool* appending, int* rwMode)
        {
            int currCh;
            StringBuilder modeStrBuilder = new StringBuilder();

            *appending = false;

            for (currCh = 0; currCh < mode.Length; ++currCh)
            {
                int lookAheadCh = currCh + 1;

                if (ValidModes.IndexOf(mode[currCh]) < 0)
                {
                    throw new IOException("Invalid file open mode.");
                }

                if (mode[currCh] == 'a')
                {
                    *appending = true;
                    modeStrBuilder.Append("x+");
                    // The '+' after 'a' is consumed here, so "a+b" yields "x+b" with appending
                    // true and rwMode 5.
                    if (lookAheadCh < mode.Length && mode[lookAheadCh] == '+')
                    {
                        ++currCh;
                        ++lookAheadCh;
                        *rwMode = 5;
                    }
                    else
                    {
                        *rwMode = 1;
                    }
                }
                else if (mode[currCh] == 'w')
                {
                    modeStrBuilder.Append("w+");
                    if (lookAheadCh < mode.Length && mode[lookAheadCh] == '+')
                    {
                        ++currCh;
                        ++lookAheadCh;
                        *rwMode = 6;
                    }
                    else
                    {
                        *rwMode = 2;
                    }
                }
                else if (mode[currCh] == 'r')
                {
                    modeStrBuilder.Append("r");
                    // Unlike after 'a' and 'w', this '+' is not skipped, so the next pass copies
                    // it through: "r+" yields "r+" with rwMode 6.
                    if (lookAheadCh < mode.Length && mode[lookAheadCh] == '+')
                    {
                        *rwMode = 6;
                    }
                    else
                    {
                        *rwMode = 4;
                    }
                }
                else
                {
                    modeStrBuilder.Append(mode[currCh]);
                }
            }

            return modeStrBuilder.ToString();
        }
    }
}
