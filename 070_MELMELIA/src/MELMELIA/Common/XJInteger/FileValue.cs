/*
 * Represents one open file as a scope plus a handle index, and reads and writes it at bit
 * granularity. Every operation first resolves the native info block through the scope, so a closed
 * or unknown handle throws InvalidFileHandleException. The position is a byte Position plus a
 * BitPosition within BitBuffer, combined as Position * 8 + BitPosition. ReadBits and WriteBits
 * move whole words or bytes with Fread and Fwrite when the bit offset allows, then handle the
 * remaining bits one at a time.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using MELMELIA.Common.XJString;
using MELMELIA.IO;

namespace MELMELIA.Common.XJInteger
{
    public partial struct FileValue : IXJEaseValue, IEquatable<FileValue>
    {
        private readonly FileScope m_scope;
        private readonly int m_handle;

        internal FileValue(FileScope scope, int handle)
        {
            m_scope = scope;
            m_handle = handle;
        }

        internal int Handle
        {
            get { return m_handle; }
        }

        /// <summary>
        /// Always 0; a file value carries no bit width.
        /// </summary>
        public uint Width
        {
            get { return 0; }
        }

        /// <summary>
        /// Mode 0 passes 5 (1 | 4) to Flock and mode 1 passes 6 (2 | 4); any other mode throws.
        /// Returns true when Flock returns nonzero.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Lock(uint mode)
        {
            XJ_FILE_INFO* info = GetInfo();

            if (mode > 1)
            {
                throw new ArgumentException("Lock mode must be 0 or 1.");
            }

            int lockMode = (mode == 0 ? 1 : 2) | 4;
            return Module1.Flock(info->FileHandle, lockMode) == 0 ? false : true;
        }

        /// <summary>
        /// Passes 8 to Flock and ignores its result.
        /// </summary>
        public unsafe void Unlock()
        {
            XJ_FILE_INFO* info = GetInfo();
            Module1.Flock(info->FileHandle, 8);
        }

        public unsafe void Seek(IntValue offset, SeekOrigin origin)
        {
            XJ_FILE_INFO* info = GetInfo();

            // Offsets wider than 64 bits are rejected before the raw value is passed on.
            if (offset.Width > 64)
            {
                throw new ArgumentException("Invalid seek offset.");
            }

            ulong offsetRaw = offset.Value;
            Module1.SeekRaw(info, offsetRaw, origin);
        }

        /// <summary>
        /// The position is reported in bits: Position 3 with BitPosition 5 gives 3 * 8 + 5 = 29.
        /// </summary>
        public unsafe IntValue Tell()
        {
            XJ_FILE_INFO* info = GetInfo();
            IntValue position = new IntValue(((ulong)(info->Position * 8)) + (uint)info->BitPosition);
            return position;
        }

        /// <summary>
        /// Dump the full state of the value into a stream.
        /// This method is not defined for FileValue objects, it assumes
        /// that this is an ephemeral value that will not be saved.
        /// </summary>
        public void WriteToStream(Stream stream)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Compares only the handle index, so values from different scopes with the same index are
        /// equal.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(FileValue other)
        {
            return m_handle == other.m_handle ? true : false;
        }

        public override string ToString()
        {
            return string.Format("{0} (Scope: {1})", m_handle, m_scope);
        }


        /// <summary>
        /// Rounds the bit position up to the next multiple of bitAlignment and seeks there:
        /// position 29 with alignment 8 has remainder 5 and moves to 32, while an already aligned
        /// position stays put.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720")]
        internal unsafe void Align(uint bitAlignment)
        {
            ulong position;
            XJ_FILE_INFO* info = GetInfo();
            position = ((ulong)(info->Position * 8)) + (uint)info->BitPosition;
            uint rem = (uint)(position % bitAlignment);
            if (rem > 0)
            {
                position += bitAlignment - rem;
            }

            Module1.SeekRaw(info, position, SeekOrigin.Begin);
        }

        /// <summary>
        /// Fills buffer as an array of 32-bit words, with bit i at word i &gt;&gt; 5. A short read
        /// that hits end of file or a stored error is reported through the out flags; a short read
        /// with neither flag set throws.
        /// </summary>
        private unsafe void ReadBits(void* buffer, uint bits, out bool error, out bool eof)
        {
            XJ_FILE_INFO* info = GetInfo();
            if ((info->AccessMode & 4) == 0)
            {
                throw new IOException("File is write-only.");
            }

            /* All bits may not be read at once,
             * look for whole words of data first.
             * Then we have to go bit by bit for the rest of them. */
            uint bitsRead = 0;
            // The word fast path runs only when no partial byte is pending; for 70 bits it
            // requests 2 words (8 bytes), and the loop then reads bits 64 to 69 one at a time.
            if (info->BitPosition == 0)
            {
                uint wordsReadExpected = (bits >> 5);
                HashReset(info);

                uint wordsRead;
                try
                {
                    Module1.Fseek(info->FileHandle, (long)info->Position, 0);
                    wordsRead = Module1.Fread(buffer, 1, wordsReadExpected << 2, info->FileHandle);
                    info->Position += wordsRead;
                    info->FileFlags |= 2;
                }
                catch (FileLockedException)
                {
                    PersistError(info);
                    error = true;
                    throw;
                }
                catch (IOException io)
                {
                    PersistError(info);
                    error = true;
                    throw new IOException("Failed to read from file.", io);
                }

                // Fread's count is in bytes, so shifting by 2 gives whole words; getting fewer
                // than expected ends the read as end of file with error cleared.
                if ((wordsRead >> 2) != wordsReadExpected)
                {
                    error = false;
                    eof = true;
                    return;
                }

                bitsRead = wordsReadExpected * 32;
            }

            uint i;
            for (i = bitsRead; i < bits; ++i)
            {
                uint word = i >> 5;
                // C# uses only the low five bits of a uint shift count, so this selects bit i % 32
                // within the word.
                uint bit = 1u << (int)i;

                if (Module1.UpdateFile(info, true))
                {
                    break;
                }

                if ((info->BitBuffer & (1u << (int)info->BitPosition)) != 0)
                {
                    ((uint*)buffer)[word] |= bit;
                }
                else
                {
                    ((uint*)buffer)[word] &= ~bit;
                }

                ++info->BitPosition;

                /* Periodically check if we're being asked to terminate */
                if (((i - bitsRead) & 1023) == 0)
                {
                    Module1.CheckAbort(info);
                }
            }

            // The loop stopped early because UpdateFile returned true; the 4 bit of FileFlags
            // supplies error and Feof supplies eof.
            if (i < bits)
            {
                error = Convert.ToBoolean((info->FileFlags >> 2) & 1);
                eof = Module1.Feof(info->FileHandle) == 0 ? false : true;
                if (eof || error)
                {
                    return;
                }

                throw new IOException("Failed to read from file.");
            }

            error = false;
            eof = false;
        }

        /// <summary>
        /// Writes from buffer in the same word layout ReadBits uses, and requires the 1 or 2 access
        /// bit. Whole bytes go through Fwrite when the bit offset is byte-aligned, the rest go into
        /// BitBuffer one bit at a time, and FlushFile runs at the end.
        /// </summary>
        private unsafe void WriteBits(void* buffer, uint bits)
        {
            uint i;
            XJ_FILE_INFO* info = GetInfo();

            if ((info->AccessMode & 1) == 0 && (info->AccessMode & 2) == 0)
            {
                throw new IOException("File is read-only.");
            }

            // When the 8 bit of FileFlags is set, each write first seeks to the end of the file.
            if ((info->FileFlags & 8) != 0)
            {
                IntValue zero = new IntValue(0u);
                Seek(zero, SeekOrigin.End);
            }

            /* All bits may not be written at once,
             * look for whole words of data first.
             * Then we have to go bit by bit for the rest of them. */
            i = 0;
            uint wordsWritten = info->BitPosition;
            // Here wordsWritten holds BitPosition; a byte-aligned offset such as 16 calls
            // FlushFile, advances Position by 16 >> 3 = 2 and clears BitPosition, so Fwrite starts
            // on a whole byte.
            if ((wordsWritten & 7) == 0)
            {
                if (wordsWritten > 0)
                {
                    Module1.FlushFile(info);
                    info->Position += info->BitPosition >> 3;
                    info->BitPosition = 0;
                }

                HashReset(info);
                try
                {
                    Module1.Fseek(info->FileHandle, (long)info->Position, 0);
                    uint bytesWritten = Module1.Fwrite(buffer, 1, (bits >> 3), info->FileHandle);
                    info->Position += bytesWritten;

                    // Size is kept in bits, so it grows to Position * 8 when the write extends
                    // past it.
                    ulong filepos = (ulong)(info->Position * 8);
                    if (filepos > (ulong)info->Size)
                    {
                        info->Size = unchecked((long)filepos);
                    }

                    info->FileFlags |= 2;
                }
                catch (FileLockedException)
                {
                    PersistError(info);
                    throw;
                }
                catch (IOException io)
                {
                    PersistError(info);
                    throw new IOException("Failed to write to the file", io);
                }

                // Skips the bits already written as whole bytes: 70 bits writes 8 bytes and leaves
                // i at 64 for the bit loop.
                i = (((uint)bits) >> 3) << 3;
            }

            // Each remaining bit is set or cleared in BitBuffer at BitPosition, the 1 bit of
            // FileFlags is set, and BitPosition moves forward by one.
            for (; i < bits; ++i)
            {
                Module1.UpdateFile(info, false);

                if ((((uint*)buffer)[i >> 5] & (1u << (int)i)) != 0)
                {
                    wordsWritten = info->BitPosition;
                    info->BitBuffer |= 1u << ((int)wordsWritten);
                }
                else
                {
                    wordsWritten = info->BitPosition;
                    info->BitBuffer &= ~(1u << ((int)wordsWritten));
                }

                info->FileFlags |= 1;
                info->BitPosition = wordsWritten + 1;
            }

            Module1.FlushFile(info);
        }


        /// <summary>
        /// A default FileValue with no scope, or a handle the scope reports as zero, throws
        /// InvalidFileHandleException.
        /// </summary>
        private unsafe XJ_FILE_INFO* GetInfo()
        {
            if (m_scope == null)
            {
                throw new InvalidFileHandleException();
            }

            XJ_FILE_INFO* info = (XJ_FILE_INFO*)m_scope.GetInfo(m_handle).ToPointer();
            if (info == null)
            {
                throw new InvalidFileHandleException();
            }

            // The info block's first field must point back at the block itself.
            System.Diagnostics.Trace.Assert(info == *((XJ_FILE_INFO**)info));

            return info;
        }
    }
}
