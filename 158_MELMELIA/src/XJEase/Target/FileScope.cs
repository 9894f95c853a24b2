using System;
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.XJEase.Target
{
    /// <summary>
    /// A scope of file resources where each time XJEase opens a file it is linked to this scope.
    /// When the program terminates early due to XJE errors or user ESC these resources are returned back to the OS based on scope exit.
    /// When leaving this scope (via Dispose) it closes any resources that have been left open to ensure they are returned.
    /// </summary>
    internal sealed class FileScope : IDisposable
    {
        /// <summary>
        /// Closes every file still open in this scope, then empties the map, so a second Dispose
        /// closes nothing again.
        /// </summary>
        public void Dispose()
        {
            foreach (var file in m_files.Values)
            {
                file.Close();
            }

            m_files.Clear();
        }

        /// <summary>
        /// Throws InvalidFileHandleException for an unknown or already closed id. Ids only ever
        /// increase, so a stale handle never reaches a newer file.
        /// </summary>
        public BitOrientatedFile GetBitFile(int id)
        {
            if (m_files.TryGetValue(id, out var file))
            {
                return file;
            }

            throw new InvalidFileHandleException();
        }

        public FileValue OpenFile(IIoContext ioContext, string filename, string mode)
        {
            {
                // After AbortAll, new opens are refused until ClearAbort is called.
                if (m_aborting)
                {
                    ThrowInterruptedException();
                }

                OpenModeInterpret(mode, out var fileMode, out var accessMode, out var xjeaseAccessMode);

                var file = ioContext.OpenRuntimeFile(filename, fileMode, accessMode, false);

                // seek the end once to be able to get the size (since we use the support absedium IO services, the file length reported by those files
                // is the length of the current portion and not the whole length
                file.Seek(0, System.IO.SeekOrigin.End);
                // Bytes to bits: a 10-byte file gives a bitLength of 80.
                var bitLength = file.Tell() * 8;
                file.Seek(0, System.IO.SeekOrigin.Begin);

                // Ids start at 1 and are never reused within this scope.
                var bitFile = new BitOrientatedFile(m_nextId++, file, xjeaseAccessMode, bitLength);
                m_files[bitFile.Id] = bitFile;
                return new FileValue(this, bitFile.Id);
            }
        }

        /// <summary>
        /// Unknown or already closed ids are ignored. The entry is removed before Close, so a
        /// failing Close cannot leave it in the map.
        /// </summary>
        public void CloseFile(FileValue file)
        {
            if (m_files.TryGetValue(file.FileId, out var bitFile))
            {
                m_files.Remove(file.FileId);
                bitFile.Close();
            }
        }

        /// <summary>
        /// Aborted files stay in the map, so Dispose still closes them.
        /// </summary>
        public void AbortAll()
        {
            m_aborting = true;
            foreach (var file in m_files.Values)
            {
                file.Abort();
            }
        }

        public void ClearAbort()
        {
            m_aborting = false;
        }

        internal static void ThrowInterruptedException()
        {
            throw new RuntimeInterruptedException("File operation was interrupted.");
        }

        /// <summary>
        /// Parses a C-style mode string. 'b', 'c' and 'n' are accepted and ignored, and exactly one
        /// of 'a', 'w' or 'r' is required. A '+' counts for a letter only when it directly follows
        /// it, so "r+b" gives ReadWrite.
        /// </summary>
        private void OpenModeInterpret(string mode, out System.IO.FileMode openMode, out FileAccessMode openAccessMode, out FileAccessMode xjeaseAccessMode)
        {
            // These starting values are always replaced by an 'a', 'w' or 'r' branch; otherwise
            // the check below throws.
            openMode = 0;
            xjeaseAccessMode = 0;

            for (int i = 0; i < mode.Length; ++i)
            {
                char mch = mode[i];
                bool hasPlus = false;

                if (i + 1 < mode.Length)
                {
                    var nextch = mode[i + 1];
                    if (nextch == '+')
                    {
                        ++i;
                        hasPlus = true;
                    }
                }

                switch (mch)
                {
                    case 'b':
                    case 'c':
                    case 'n':
                        break;
                    case 'a':
                        // A second 'a', 'w' or 'r' in the same mode, as in "rw", is rejected.
                        if (xjeaseAccessMode != 0)
                        {
                            throw new System.IO.IOException("Invalid file open mode combination.");
                        }

                        openMode = System.IO.FileMode.OpenOrCreate;
                        // Append opens or creates the file and keeps its content. It never gets
                        // plain Write; AdjustLength stands in for writing.
                        xjeaseAccessMode = hasPlus ? FileAccessMode.Read | FileAccessMode.AdjustLength : FileAccessMode.AdjustLength;
                        break;
                    case 'w':
                        if (xjeaseAccessMode != 0)
                        {
                            throw new System.IO.IOException("Invalid file open mode combination.");
                        }
                        openMode = System.IO.FileMode.Create;
                        xjeaseAccessMode = hasPlus ? FileAccessMode.ReadWrite : FileAccessMode.Write;
                        break;
                    case 'r':
                        if (xjeaseAccessMode != 0)
                        {
                            throw new System.IO.IOException("Invalid file open mode combination.");
                        }
                        openMode = System.IO.FileMode.Open;
                        xjeaseAccessMode = hasPlus ? FileAccessMode.ReadWrite : FileAccessMode.Read;
                        break;
                    default:
                        throw new System.IO.IOException("Invalid file open mode.");
                }
            }

            // An empty mode, or one made only of 'b', 'c' or 'n', has no access and is rejected.
            if (xjeaseAccessMode == 0)
            {
                throw new System.IO.IOException("Invalid file open mode.");
            }

            // The underlying file is opened read-write for every mode except pure read. For
            // example, "a" still opens it ReadWrite.
            openAccessMode = xjeaseAccessMode == FileAccessMode.Read ? FileAccessMode.Read : FileAccessMode.ReadWrite;
        }

        private readonly Dictionary<int, BitOrientatedFile> m_files = new Dictionary<int, BitOrientatedFile>();
        private int m_nextId = 1;
        private bool m_aborting;
    }
}
