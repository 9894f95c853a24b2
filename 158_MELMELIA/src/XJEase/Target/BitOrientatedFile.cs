/*
 * Reads and writes a file at bit granularity through an IPrimitiveFile handle by caching one
 * window of up to four bytes in m_currentWord. m_filePos is the byte offset where that window
 * starts and m_wordBitPos is the bit cursor inside it. ReadBits and WriteBits first move whole
 * words or bytes straight through the handle when the cursor allows it. They then fall back to a
 * per-bit loop in which UpdateFile flushes the dirty window (FlushFile) and loads the next one
 * (GetNext) once the cursor passes m_bitsAvailable. Seek and Align take bit positions and reload
 * the window only when the target lies outside it.
 */
using MELMELIA.Common;
using MELMELIA.FileDebug;
using MELMELIA.IO;
using System.IO;

namespace MELMELIA.XJEase.Target
{
    /// <summary>
    /// Reads and writes a file one bit at a time.
    /// </summary>
    internal class BitOrientatedFile
    {
        private const int WordLengthBits = 32;
        /// <summary>
        /// The read loop polls m_abortOp once per this many bits.
        /// </summary>
        private const int IoInterruptFrequency = 1024;

        private readonly FileAccessMode m_mode;
        /// <summary>
        /// Byte offset of the cached window within the file.
        /// </summary>
        private long m_filePos;
        private uint m_currentWord;
        private int m_wordBitPos;
        /// <summary>
        /// Count of valid bits in the window; zero forces UpdateFile to reload before the next bit.
        /// </summary>
        private int m_bitsAvailable;
        /// <summary>
        /// Measured in bits, not bytes.
        /// </summary>
        private long m_fileLength;
        private bool m_currentDirty;
        /// <summary>
        /// While true, GetNext loads the window at m_filePos as is instead of first stepping past
        /// the bytes the cursor used.
        /// </summary>
        private bool m_fileStart;
        private bool m_abortOp;

        public int Id { get; }

        public IPrimitiveFile Handle { get; }

        public bool AtEof { get; private set; }

        public bool SeenError { get; set; }

        /// <summary>
        /// For example, m_filePos 10 and m_wordBitPos 5 give bit 85.
        /// </summary>
        public long FileBitPosition => m_filePos * 8 + m_wordBitPos;

        public BitOrientatedFile(int id, IPrimitiveFile handle, FileAccessMode mode, long fileLength)
        {
            Id = id;
            Handle = handle;
            m_mode = mode;
            m_fileLength = fileLength;
            m_fileStart = true;
        }

        public void Abort()
        {
            m_abortOp = true;
        }

        public void Close()
        {
            Handle.Dispose();
        }

        public bool Lock(LockMode mode)
        {
            return Handle.Lock(mode);
        }

        public void Unlock()
        {
            Handle.Unlock();
        }

        public void Seek(long offset, SeekOrigin origin)
        {
            // Splits a bit offset into byte and bit parts, so 85 becomes byte 10, bit 5.
            int bitOffset = (int)(offset & 7);
            long newFilePos = offset >> 3;

            switch (origin)
            {
                case SeekOrigin.Current:
                    // The relative bit part is added to the cursor; a sum above 32 carries into
                    // the next four-byte word.
                    bitOffset += m_wordBitPos;
                    if (bitOffset > WordLengthBits)
                    {
                        bitOffset -= WordLengthBits;
                        newFilePos += 4;
                    }

                    newFilePos += m_filePos;
                    // Turns the relative offset into an absolute bit position for the window test
                    // below.
                    offset = offset + (m_filePos << 3) + m_wordBitPos;
                    break;

                case SeekOrigin.End:
                    if (offset > m_fileLength)
                        throw new IOException("Invalid seek offset.");

                    // Counts back from the end in bits, so length 800 and offset 16 give bit 784,
                    // which is byte 98, bit 0.
                    offset = m_fileLength - offset;
                    bitOffset = (int)(offset & 7);
                    newFilePos = offset >> 3;
                    break;
            }

            // The window spans bits m_filePos*8 up to m_filePos*8+m_bitsAvailable. A target
            // outside it reloads the window, and a target inside only moves the cursor.
            if (offset < m_filePos << 3 || offset >= (m_filePos << 3) + m_bitsAvailable)
            {
                m_filePos = newFilePos;
                m_fileStart = true;
                // When neither write bit of the mode is set, GetNext reports an empty read instead
                // of making a blank writable window.
                GetNext(((int)m_mode & 3) == 0);
                m_wordBitPos = bitOffset;
            }
            else
            {
                m_wordBitPos = (int)(offset - (m_filePos << 3));
            }

            AtEof = false;
            SeenError = false;
        }

        public void Align(int bitAlignment)
        {
            long fileBitPos = FileBitPosition;
            // Rounds up to the next multiple, so position 85 with alignment 32 becomes 96; aligned
            // positions stay put.
            int bitOffset = (int)(fileBitPos % bitAlignment);

            if (bitOffset != 0)
            {
                fileBitPos += bitAlignment;
                fileBitPos -= bitOffset;
            }

            Seek(fileBitPos, SeekOrigin.Begin);
        }

        public unsafe void ReadBits(void* buffer, uint bits)
        {
            SeenError = false;
            AtEof = false;

            // Mode bit 4 grants reading.
            if (((int)m_mode & 4) == 0)
                throw new IOException("File is write-only.");

            uint startBit = 0;

            // At a byte boundary, whole 32-bit words go straight into the buffer and only the
            // remainder uses the bit loop. For example, 70 bits read 8 bytes directly and then
            // loop over bits 64 to 69. Clearing m_bitsAvailable makes the loop reload at the new
            // m_filePos.
            if (m_wordBitPos == 0)
            {
                uint wordCount = bits / 32;
                long result;

                try
                {
                    m_bitsAvailable = 0;
                    SeenError = false;
                    Handle.Seek(m_filePos, SeekOrigin.Begin);
                    result = Handle.Read(buffer, wordCount * 4);
                    m_filePos += result;
                    m_fileStart = true;
                }
                catch (FileLockedException)
                {
                    SeenError = true;
                    throw;
                }
                catch (IOException e)
                {
                    SeenError = true;
                    throw new IOException("Failed to read from file.", e);
                }

                // A short read marks end of file and skips the bit loop.
                if (result / 4 != wordCount)
                {
                    AtEof = true;
                    return;
                }

                startBit = wordCount * 32;
            }

            for (uint bitNo = startBit; bitNo < bits; bitNo++)
            {
                uint wordOffset = bitNo / 32;
                uint bitMask = 1u << (int)(bitNo & 31);

                // True only when GetNext read nothing while reading, which is either end of file
                // or a swallowed read error.
                if (UpdateFile(true))
                {
                    AtEof = Handle.AtEof;

                    if (AtEof || SeenError)
                        return;

                    throw new IOException("Failed to read from file.");
                }

                uint* word = (uint*)((byte*)buffer + wordOffset * 4);
                // Copies the cursor bit into bit bitNo%32 of the buffer's uint at wordOffset.
                if ((m_currentWord & (1u << m_wordBitPos)) != 0)
                    *word |= bitMask;
                else
                    *word &= ~bitMask;

                m_wordBitPos++;

                // Relative to startBit, this checks on bits 0, 1024, 2048 and so on.
                if ((bitNo - startBit) % IoInterruptFrequency == 0 && m_abortOp)
                    throw new RuntimeInterruptedException("File operation was interrupted.");
            }

            SeenError = false;
            AtEof = false;
        }

        public unsafe void WriteBits(void* buffer, uint bits)
        {
            AtEof = false;

            // Mode bit 1 or 2 permits writing; bit 1 also moves to the end first, so data is
            // appended.
            if (((int)m_mode & 1) == 0 && ((int)m_mode & 2) == 0)
                throw new IOException("File is read-only.");

            if (((int)m_mode & 1) != 0)
                Seek(0, SeekOrigin.End);

            uint startBit = 0;

            // On a byte boundary, the partial window is flushed and m_filePos moves past its used
            // bytes. Then bits/8 bytes are written directly. For example, cursor 16 and 20 bits:
            // flush, add 2 to m_filePos, write 2 bytes, then loop over bits 16 to 19.
            if (m_wordBitPos % 8 == 0)
            {
                if (m_wordBitPos > 0)
                {
                    FlushFile();

                    m_filePos += m_wordBitPos / 8;
                    m_wordBitPos = 0;
                }

                m_bitsAvailable = 0;
                SeenError = false;

                try
                {
                    Handle.Seek(m_filePos, SeekOrigin.Begin);
                    long byteCount = bits / 8;
                    Handle.Write(buffer, byteCount);
                    m_filePos += byteCount;

                    if (m_filePos * 8 > m_fileLength)
                        m_fileLength = m_filePos * 8;

                    m_fileStart = true;
                }
                catch (FileLockedException)
                {
                    SeenError = true;
                    throw;
                }
                catch (IOException e)
                {
                    SeenError = true;
                    throw new IOException("Failed to write to the file", e);
                }

                startBit = bits / 8 * 8;
            }

            for (uint bitNo = startBit; bitNo < bits; bitNo++)
            {
                uint wordOffset = bitNo / 32;
                uint bitMask = 1u << (int)(bitNo & 31);

                // Writing never stops at end of file, because GetNext then supplies a blank 32-bit
                // window.
                UpdateFile(false);

                if ((*(uint*)((byte*)buffer + wordOffset * 4) & bitMask) != 0)
                    m_currentWord |= 1u << m_wordBitPos;
                else
                    m_currentWord &= ~(1u << m_wordBitPos);

                m_currentDirty = true;
                m_wordBitPos++;
            }

            // Pushes the last partial window to the file before returning.
            FlushFile();
        }

        private unsafe bool GetNext(bool reading)
        {
            // Steps past every byte the cursor touched, so cursor 13 advances (12)/8+1 = 2 bytes.
            if (m_wordBitPos > 0 && !m_fileStart)
                m_filePos += (m_wordBitPos - 1) / 8 + 1;

            m_currentWord = 0;
            m_wordBitPos = 0;
            m_currentDirty = false;
            m_bitsAvailable = 0;

            long result;

            try
            {
                SeenError = false;
                Handle.Seek(m_filePos, SeekOrigin.Begin);
                uint readWord = 0;
                // Near the end this may return fewer than 4 bytes, which shrinks the window. IO
                // errors other than FileDebugException count as an empty read with SeenError set.
                result = Handle.Read(&readWord, 4);
                m_currentWord = readWord;
            }
            catch (IOException e) when (!(e is FileDebugException))
            {
                result = 0;
                SeenError = true;
            }

            m_fileStart = false;

            if (result == 0)
            {
                if (reading)
                    return true;

                // When writing, an empty read is treated as a full four-byte window.
                result = 4;
            }

            m_bitsAvailable = (int)(result * 8);
            return false;
        }

        private unsafe void FlushFile()
        {
            if (m_currentDirty && m_wordBitPos > 0)
            {
                // Writes only the bytes the cursor reached, taken from the start of the word in
                // memory; cursor 13 writes 2 bytes.
                int numBytes = (m_wordBitPos - 1) / 8 + 1;

                Handle.Seek(m_filePos, SeekOrigin.Begin);
                uint writeWord = m_currentWord;
                Handle.Write(&writeWord, numBytes);

                m_currentDirty = false;

                // Extends the bit length to the last written bit.
                long proposedLength = (m_filePos << 3) + m_wordBitPos;
                if (proposedLength > m_fileLength)
                    m_fileLength = proposedLength;
            }
        }

        private bool UpdateFile(bool reading)
        {
            // Once the cursor reaches the end of the window, pending bits are saved before the
            // next window is loaded.
            if (m_wordBitPos >= m_bitsAvailable)
            {
                FlushFile();
                return GetNext(reading);
            }

            return false;
        }
    }
}
